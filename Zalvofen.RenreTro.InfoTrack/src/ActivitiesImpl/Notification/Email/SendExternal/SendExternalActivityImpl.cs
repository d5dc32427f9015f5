/*
 * Runs one pass of external delivery. Execute starts the SMS and HPOM sends on background
 * delegates, sends channel notifications on the calling thread, then waits for both. Each send
 * follows the same path: read the pending rows, load and decrypt its setting once, deliver row by
 * row, and write each row's outcome back through DatabaseHelper. Per-row errors are caught, so a
 * failure while delivering one row does not stop the rest. The three sends share no state, and
 * nothing is kept between runs: settings, environments, alarms and channel libraries are read
 * again each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using SELVETRO.Notifier.Common;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.Utility.HPOM;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.DataStructures;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;
using GatewayProxy = Zalvofen.RenreTro.BusinessService.EntityObjects.GatewayProxy;
using GatewaySetting = Zalvofen.RenreTro.BusinessService.EntityObjects.GatewaySetting;
using HPOMSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.HPOMSetting;
using BEMonitorStatus = Zalvofen.RenreTro.BusinessService.EntityObjects.MonitorStatus;
using MonitorGroupTypeName = SELVETRO.Notifier.Common.MonitorGroupTypeName;
using XmlSerializerHelper = SELVETRO.Notifier.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.SendExternal
{
    /// <summary>
    /// Delivers what CreateMail leaves for delivery outside mail: the SMS and HPOM history rows that are not
    /// yet transmitted (sent by the two operations,
    /// through the SMS gateway of GATEWAY_SETTING as 032's GatewayApiHelper speaks to it, and as incidents to the
    /// HPOM web service of HPOM_SETTING as 032's VerifyHPOMSetting raises them), and the selvetro_alert_notify_ToBeNotified
    /// rows, handed to the notification channel (003's IChannelNotification) that 032 registered with its DLL.
    /// </summary>
    internal class SendExternalActivityImpl : IActivityImpl
    {
        /// <summary>
        /// Prefix of every log line, in the form "SendExternalActivityImpl:Method. text".
        /// </summary>
        private const string className = "SendExternalActivityImpl";
        /// <summary>
        /// Namespace given to every element of the outgoing SMS body.
        /// </summary>
        private const string gatewayEntity = "http://www.zalvofen.co.uk/renretro/gateway/schemas/entity/1.0";
        /// <summary>
        /// Namespace in which the response's success and error elements are searched. If the
        /// elements use another namespace, neither is found and the row is marked not sent.
        /// </summary>
        private static readonly XNamespace baseNS = "http://www.zalvofen.co.uk/renretro/gateway/schemas/service/basedatatypes/1.0";

        /// <summary>
        /// Nothing is prepared here, because every setting is read at the start of each send.
        /// </summary>
        public void Initialize()
        {
        }

        public void Execute()
        {
            // The two operations run side by side while the channel notifications are sent; Execute returns when
            // all three are done, so the activity's timer stays stopped until then.
            var sendSms = new SendSMSNotificationOp(SendSMSNotifications);
            var sendHpom = new SendHPOMNotificationOp(SendHPOMNotifications);
            // BeginInvoke runs each delegate on a thread-pool thread. Any exception the delegate
            // throws is held until EndInvoke.
            IAsyncResult smsResult = sendSms.BeginInvoke(null, null);
            IAsyncResult hpomResult = sendHpom.BeginInvoke(null, null);
            // Runs on the calling thread while the two background sends proceed.
            Run("SendChannelNotifications", SendChannelNotifications);
            // EndInvoke blocks until the SMS send finishes and rethrows its exception, which Run
            // logs. Each wait has its own Run, so an SMS failure still lets Execute wait for HPOM.
            Run("SendSMSNotifications", () => sendSms.EndInvoke(smsResult));
            Run("SendHPOMNotifications", () => sendHpom.EndInvoke(hpomResult));
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Catches everything, so one failing part does not stop the next. Formatting ex into the
        /// message logs the full exception text, stack trace included.
        /// </summary>
        private static void Run(string methodName, Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Logger.Fatal(InfotrackServiceType.SendExternalActivity, string.Format("{0}:{1}. {2}", className, methodName, ex), EventId.SEND_EXTERNAL_EXECPTION, true);
            }
        }

        #region SMS

        /// <summary>
        /// Top-level failures here, such as in reading the rows, are not caught locally. They
        /// surface through EndInvoke in Execute.
        /// </summary>
        private static void SendSMSNotifications()
        {
            List<SMSMessage> messages = DatabaseHelper.GetSMSMessagesToBeTransmitted();
            // A null list ends the send quietly. An empty list only logs a count of 0.
            if (messages == null)
                return;

            GatewaySetting setting = SettingsHelper.GatewaySetting;
            // The decrypted result replaces the setting, so the keys and proxy credentials below
            // come from it.
            if (setting != null)
                setting = (GatewaySetting)RenreTroCryptoGraphyHandler.DecryptServerObject(setting);
            LogInfo("SendSMSNotifications", string.Format("SMS messages to send: {0}", messages.Count));

            foreach (SMSMessage message in messages)
            {
                // The check runs per message rather than once, so every pending row gets a failed
                // update carrying this reason.
                if (setting == null || setting.isDisabled || string.IsNullOrEmpty(setting.url))
                {
                    DatabaseHelper.UpdateSMSHistory(message.Id, false, string.Empty, "The SMS gateway is not configured or is disabled.");
                    continue;
                }
                try
                {
                    string response = PostMessage(setting, message);
                    XDocument responseXml = XDocument.Parse(response);
                    // Only the first success element counts, and a missing one gives false. Text
                    // other than true or false makes Convert.ToBoolean throw, and the catch below
                    // records the row as failed.
                    bool isSent = responseXml.Descendants(baseNS + "success").Select(s => Convert.ToBoolean(s.Value)).FirstOrDefault();
                    // Error texts are joined with "; ", so two error elements "A" and "B" give "A;
                    // B".
                    string errors = string.Join("; ", responseXml.Descendants(baseNS + "error").Select(e => e.Value));
                    // The raw response is always kept, cut to 500 characters. The errors are kept
                    // only when the message was not sent.
                    DatabaseHelper.UpdateSMSHistory(message.Id, isSent, Truncate(response), isSent ? string.Empty : Truncate(errors));
                }
                catch (Exception ex)
                {
                    // Covers failures in posting and in parsing alike, storing only the exception
                    // message.
                    DatabaseHelper.UpdateSMSHistory(message.Id, false, string.Empty, Truncate(ex.Message));
                }
            }
        }

        /// <summary>
        /// Posts one message to the gateway's /msg resource, with the keys and proxy of the gateway setting, in the
        /// form 032's GatewayApiHelper posts it.
        /// </summary>
        private static string PostMessage(GatewaySetting setting, SMSMessage message)
        {
            // Builds an unformatted body of the form Message > from, to, msg, all in the entity
            // namespace. from comes from the setting, and to and msg come from the row.
            XNamespace entity = gatewayEntity;
            string body = new XElement(entity + "Message", new XElement(entity + "from", setting.from), new XElement(entity + "to", message.ToNumber),
                new XElement(entity + "msg", message.MessageText)).ToString(SaveOptions.DisableFormatting);

            using (var webClient = new WebClient())
            {
                // Null keys are sent as empty header values rather than left out.
                webClient.Headers.Add("SELVETRO-USERKEY", setting.userKey ?? string.Empty);
                webClient.Headers.Add("SELVETRO-SECRETKEY", setting.secretKey ?? string.Empty);
                webClient.Headers.Add("SELVETRO-LICENSEKEY", string.Empty);
                webClient.Headers.Add("Content-Type", "text/xml");
                // Without this, WebClient keeps its default proxy.
                if (setting.useProxy && setting.proxy != null)
                    webClient.Proxy = GetWebProxy(setting.proxy);

                // The resource is the setting's url with "/msg" appended, so a url of host/api
                // posts to host/api/msg. WebClient throws a WebException on an error status, and
                // the caller records that as a failure.
                byte[] response = webClient.UploadData(new Uri(setting.url + "/msg"), "POST", Encoding.UTF8.GetBytes(body));
                // The reply is decoded as UTF-8 whatever charset the server declares.
                return Encoding.UTF8.GetString(response);
            }
        }

        private static WebProxy GetWebProxy(GatewayProxy proxy)
        {
            // The proxy uses either the process's default credentials or the stored user, password
            // and domain, never both.
            var webProxy = new WebProxy(proxy.server, proxy.port);
            if (proxy.useDefaultCredential)
                webProxy.UseDefaultCredentials = true;
            else
                webProxy.Credentials = new NetworkCredential(proxy.userName, proxy.password, proxy.domain);
            return webProxy;
        }

        #endregion

        #region HPOM

        /// <summary>
        /// Mirrors the SMS send: same null handling, one decrypted setting per run, and one history
        /// update per row.
        /// </summary>
        private static void SendHPOMNotifications()
        {
            List<HPOMMessage> messages = DatabaseHelper.GetHPOMMessagesToBeTransmitted();
            if (messages == null)
                return;

            HPOMSetting setting = SettingsHelper.HPOMSetting;
            if (setting != null)
                setting = (HPOMSetting)RenreTroCryptoGraphyHandler.DecryptServerObject(setting);
            LogInfo("SendHPOMNotifications", string.Format("HPOM messages to send: {0}", messages.Count));

            foreach (HPOMMessage message in messages)
            {
                if (setting == null || setting.isDisabled || string.IsNullOrEmpty(setting.serviceURL))
                {
                    DatabaseHelper.UpdateHPOMHistory(message.Id, false, string.Empty, "HP Operations Manager is not configured or is disabled.");
                    continue;
                }
                try
                {
                    // Only the host and port of serviceURL reach the client. A url with no
                    // explicit port yields the scheme's default, for example 80 for http or 443
                    // for https.
                    var serviceUri = new Uri(setting.serviceURL);
                    // A new client proxy is built for every message, with the setting's user name
                    // and password.
                    IncidentAccessClient proxy = OMIncidentWsClient.getProxy(serviceUri.Host, serviceUri.Port.ToString(), setting.userName, setting.password);
                    // The emitting node is always the machine running this service, and the
                    // application name comes from the setting.
                    var incident = new Incident
                    {
                        Severity = GetSeverity(message),
                        Title = message.AlarmName,
                        Description = message.MessageText,
                        EmittingNode = new NodeReferenceType { NodeProperties = new NodePropertiesType { DnsName = Environment.MachineName } },
                        Extensions = new IncidentExtensionsType { OperationsExtension = new OperationsExtension { Application = setting.applicationName } }
                    };
                    // On success, the incident id returned by the service is stored as the row's
                    // response.
                    string incidentId = new OMIncidentWsClient().doCreate(incident, proxy);
                    DatabaseHelper.UpdateHPOMHistory(message.Id, true, incidentId, string.Empty);
                }
                catch (Exception ex)
                {
                    DatabaseHelper.UpdateHPOMHistory(message.Id, false, string.Empty, Truncate(ex.Message));
                }
            }
        }

        /// <summary>
        /// A test-mode alarm raises a Normal incident, as the setting's verification does; otherwise the overall
        /// status CreateMail recorded gives the severity.
        /// </summary>
        private static string GetSeverity(HPOMMessage message)
        {
            if (message.IsAlarmInTestMode)
                return "Normal";
            // Severity sits one step stronger than the status name at the top: Critical stays
            // Critical, but Error becomes Major. Any other status, such as OK, gives Normal.
            switch (message.MonitorStatus)
            {
                case BEMonitorStatus.Critical:
                    return "Critical";
                case BEMonitorStatus.Error:
                    return "Major";
                case BEMonitorStatus.Warning:
                    return "Warning";
                default:
                    return "Normal";
            }
        }

        #endregion

        #region Notification channels

        /// <summary>
        /// Each queued row (one per run and channel, written by CreateMail) goes to its channel: the channel of the
        /// alarm, or an admin channel. The channel's DLL is the one 032 stored when it registered the channel.
        /// A row is offered again by GetAlertsToBeNotifiedIds until it is sent or has been tried 10 times.
        /// </summary>
        private static void SendChannelNotifications()
        {
            // Returning here avoids loading environments and alarms when nothing is queued.
            List<string> ids = DatabaseHelper.GetAlertsToBeNotifiedIds();
            if (ids == null || ids.Count == 0)
                return;
            LogInfo("SendChannelNotifications", string.Format("Channel notifications to send: {0}", ids.Count));

            // Environments and alarms are loaded once per run and matched below by id, ignoring
            // case.
            var environments = DatabaseHelper.GetConfiguredEnvironments();
            List<DBUserAlarm> alarms = DatabaseHelper.GetBasicUserAlarms();
            // Channel instances are cached per run by channel id, ignoring case, so many rows on
            // one channel load its library once.
            var channels = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            foreach (string id in ids)
            {
                try
                {
                    // The detail is looked up first among alert rows, then among the NC rows. If
                    // neither has it, the row falls into the not-configured failure below.
                    DBNotificationExecutionDetail detail = DatabaseHelper.GetAlertsToBeNotifiedExecutionDetail(id) ?? DatabaseHelper.GetNCAlertsToBeNotifiedExecutionDetail(id);
                    BizTalkEnvironmentSetting environment = detail == null ? null : environments.FirstOrDefault(e => string.Equals(e.id, detail.environmentId, StringComparison.OrdinalIgnoreCase));
                    DBUserAlarm alarm = detail == null ? null : alarms.FirstOrDefault(a => string.Equals(a.alarmId, detail.alarmId, StringComparison.OrdinalIgnoreCase));
                    if (environment == null || alarm == null)
                    {
                        DatabaseHelper.UpdateAlertToBeNotified(id, false, "The alarm, its environment or its notification channel is no longer configured.");
                        continue;
                    }

                    object channel;
                    // A channel is cached only after LoadChannel succeeds. If loading throws, the
                    // row fails and the next row for that channel tries again.
                    if (!channels.TryGetValue(detail.channelId, out channel))
                    {
                        channel = LoadChannel(detail.channelId);
                        channels[detail.channelId] = channel;
                    }

                    var notifications = new Dictionary<MonitorGroupTypeName, MonitorGroupData>();
                    foreach (KeyValuePair<string, string> result in DatabaseHelper.GetAlertsToBeNotifiedExecutionResults(detail.executionId))
                    {
                        MonitorGroupTypeName groupType;
                        // Group names are parsed ignoring case. Names that match no
                        // MonitorGroupTypeName are skipped, and a repeated group type keeps the
                        // last value.
                        if (Enum.TryParse(result.Key, true, out groupType))
                            notifications[groupType] = XmlSerializerHelper.Deserialize<MonitorGroupData>(result.Value);
                    }

                    var notifierEnvironment = new BizTalkEnvironment { id = environment.id, Name = environment.name, MgmtSqlInstanceName = environment.mgmtDbSqlInstanceName, MgmtSqlDbName = environment.mgmtDbName };
                    var notifierAlarm = new SELVETRO.Notifier.Common.Alarm { Name = alarm.name, Description = alarm.description, AlarmProperties = detail.alarmPropertiesValues, Emails = alarm.emails, EmailPriority = alarm.EmailPriority };
                    // The call is bound at run time to the channel's own SendNotification. A
                    // signature or return type that does not fit throws here and is recorded for
                    // this row by the catch.
                    bool isSent = ((dynamic)channel).SendNotification(notifierEnvironment, notifierAlarm, detail.globalPropertiesValues, notifications);
                    DatabaseHelper.UpdateAlertToBeNotified(id, isSent, isSent ? string.Empty : "The notification channel did not send the notification.");
                }
                catch (Exception ex)
                {
                    // The exception message is stored as is, without the 500-character cut used
                    // for SMS and HPOM.
                    DatabaseHelper.UpdateAlertToBeNotified(id, false, ex.Message);
                }
            }
        }

        /// <summary>
        /// Loads the channel DLL stored for the channel and creates its class that implements IChannelNotification,
        /// found as 032's AlertServiceManagement finds it.
        /// </summary>
        private static object LoadChannel(string channelId)
        {
            // A missing library throws, and the caller records that failure for the row.
            byte[] dll = B360Database.MonitoringDb.GetNotificationChannelDll(channelId);
            if (dll == null)
                throw new Exception(string.Format("The notification channel {0} has no library stored.", channelId));

            // Takes the first concrete class with a public parameterless constructor that
            // implements an interface whose name contains IChannelNotification. The match is by
            // name, not by type, so it also finds the interface when the library carries its own
            // copy. GetTypes throws if the library's dependencies cannot be loaded.
            Type channelType = Assembly.Load(dll).GetTypes().FirstOrDefault(type => type.IsClass && !type.IsAbstract
                && type.GetInterfaces().Any(channelInterface => channelInterface.Name.Contains("IChannelNotification")) && type.GetConstructor(Type.EmptyTypes) != null);
            if (channelType == null)
                throw new Exception(string.Format("The library of notification channel {0} holds no notification channel.", channelId));
            return Activator.CreateInstance(channelType);
        }

        #endregion

        /// <summary>
        /// Keeps at most 500 characters, and null becomes empty. A 620-character message keeps its
        /// first 500, and a 300-character one is unchanged.
        /// </summary>
        private static string Truncate(string text)
        {
            return text != null && text.Length > 500 ? text.Substring(0, 500) : text ?? string.Empty;
        }

        /// <summary>
        /// Info-level counterpart of the fatal line that Run writes, using the same prefix.
        /// </summary>
        private static void LogInfo(string methodName, string message)
        {
            Logger.Info(InfotrackServiceType.SendExternalActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }
    }
}
