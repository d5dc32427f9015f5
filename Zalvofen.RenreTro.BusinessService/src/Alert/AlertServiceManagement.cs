/*
 * Manages notification channels, which are assemblies holding a class that implements an interface
 * whose name contains IChannelNotification. RestoreDefaultNotificationChannels and
 * ValidateNotificationChannel load such an assembly from its bytes, take the JSON global and alarm
 * property schemas from the first matching class, check them with ValidateJSON and build a
 * NotificationChannel. ManageNotificationChannel then stores, edits or deletes channels through
 * MonitoringDb, reading dll bytes from the channel folder that GetChannelDllPath resolves.
 * GetNotificationChannels seeds the defaults when the database holds no channels, then
 * GetUserAlarmsDetails attaches, per environment, the alarms that reference each configured
 * channel.
 */
using SELVETRO.Notifier.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Microsoft.BizTalk.ExplorerOM;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Xml.Linq;
using System.Xml.Schema;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Alert
{
    /// <summary>
    /// This class will manage the business logic regarding DLL Initiation, Alert Notifications.
    /// </summary>
    internal class AlertServiceManagement
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// Every dll path is built by string concatenation onto this base directory, not
        /// Path.Combine, so the separators inside the path constants below decide the result.
        /// </summary>
        private static string basePath = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// One builder shared by all callers. ManageNotificationChannel replaces it and
        /// ValidationCallBack appends to it, so the callback throws if it runs before any
        /// ManageNotificationChannel call has set it.
        /// </summary>
        private static StringBuilder sb;

        /// <summary>
        /// Folder, relative to basePath, where channel dlls are kept; GetChannelDllPath keeps
        /// resolved names inside it.
        /// </summary>
        private const string ncDllPath = "Download\\NotificationChannels\\Dll\\";

        /// <summary>
        /// Folder scanned by RestoreDefaultNotificationChannels for the bundled channel dlls.
        /// </summary>
        private const string defaultNCPath = "\\Notifier\\";

        /// <summary>
        /// Relative prefix for channel icons; the svg file name is appended to form logoUrl.
        /// </summary>
        private const string DefaultChannelIconsPath = @"assets/images/notification-channels/";

        /// <summary>
        /// Matched with Contains on each interface's short name, so the namespace is ignored and
        /// any interface whose name contains this text qualifies.
        /// </summary>
        private const string NotificationChannelInterfaceName = "IChannelNotification";

        #endregion PRIVATE FIELDS

        #region INTERNAL METHODS

        /// <summary>
        /// Gets the notification channels along with their associated alarms
        /// </summary>
        internal static NotificationChannelList GetNotificationChannels()
        {
            // Collect notification channel list
            var notificationChannels = B360Database.MonitoringDb.GetNotificationChannelList();
            // An empty list triggers a restore and a second read; if the restore inserts nothing,
            // the empty list is passed on unchanged.
            if (notificationChannels.Count <= 0)
            {
                RestoreDefaultNotificationChannels();
                notificationChannels = B360Database.MonitoringDb.GetNotificationChannelList();
            }

            // Collect all associated alarms with each notification channel
            return GetUserAlarmsDetails(notificationChannels);
        }

        /// <summary>
        /// Below we have collected environment alarms and collected the notification channel which are configured.
        /// </summary>
        internal static NotificationChannelList GetUserAlarmsDetails(NotificationChannelList notificationChannels)
        {
            UserAlarms userAlarms;
            UserAlarms associatedUserAlarms = new UserAlarms();
            AssociatedAlarmsList associatedAlarms;

            // Get All Configured Environments
            var environments = AdminBusinessService.GetAllConfiguredEnvironments().biztalkEnvironments;
            // Environments form the outer loop, so a channel gains one AssociatedAlarms entry per
            // environment where at least one alarm references it. Example: alarms a1 and a2 in
            // environment A name channel C and none in B, so C gets one entry for A holding two
            // alarms.
            foreach (var environment in environments)
            {
                // Collect alarms from each environment
                userAlarms = B360Database.MonitoringDb.GetUserAlarms(environment);
                foreach (var notificationChannel in notificationChannels)
                {
                    associatedAlarms = new AssociatedAlarmsList();
                    // Entries already in the list are kept and new ones are appended after them.
                    if (notificationChannel.associatedAlarmList == null)
                    {
                        notificationChannel.associatedAlarmList = new AssociatedAlarmsList();
                    }

                    // Only configured channels get their associated alarms
                    if (notificationChannel.isConfigured)
                    {
                        // Reset for each channel so alarms collected for one channel never carry
                        // over to the next.
                        associatedUserAlarms = new UserAlarms();
                        foreach (UserAlarm alarm in userAlarms)
                        {
                            if (alarm.notificationChannels != null)
                            {
                                foreach (var channel in alarm.notificationChannels)
                                {
                                    // Each matching entry adds the alarm, so an alarm that lists
                                    // the same channel id twice appears twice.
                                    if (channel.channelId == notificationChannel.channelId)
                                    {
                                        associatedUserAlarms.Add(alarm);
                                    }
                                }
                            }
                        }
                        if (associatedUserAlarms.Count > 0)
                        {
                            associatedAlarms.AddRange(new AssociatedAlarmsList() { new AssociatedAlarms() { environmentId = environment.id, environmentName = environment.name, userAlarmList = associatedUserAlarms } });
                            notificationChannel.associatedAlarmList.AddRange(associatedAlarms);
                        }
                    }
                }
            }
            return notificationChannels;
        }

        /// <summary>
        /// This will restore default notification channels
        /// </summary>
        internal static void RestoreDefaultNotificationChannels()
        {
            // Assemblies in the Notifier folder that are never registered as channels; the file
            // name comparison ignores case.
            List<string> defaultNotificationChannelAssemblies = new List<string> {
                "SELVETRO.Notifier.Common.dll",
                "SELVETRO.Notifier.SMSNotification.dll"
            };


            // If the Notifier folder is missing, nothing is restored and the caller rereads an
            // empty list.
            if (Directory.Exists(basePath + defaultNCPath))
            {
                foreach (var file in Directory.GetFiles(basePath + defaultNCPath, "*.dll", SearchOption.TopDirectoryOnly))
                {
                    if (File.Exists(file))
                    {
                        string dllName = Path.GetFileName(file);
                        if (!defaultNotificationChannelAssemblies.Any(assembly => assembly.Equals(dllName, StringComparison.OrdinalIgnoreCase)))
                        {
                            var validateNotificationChannelRequest = new ValidateNotificationChannelRequest()
                            {
                                channelName = dllName,
                                dllName = dllName
                            };
                            var defaultPath = Path.Combine(basePath + defaultNCPath + dllName);
                            // With isDefaultLoad true the dll is read from defaultPath and copied
                            // into the channel folder. When the global schema is invalid, a
                            // NotificationChannel from the default constructor comes back without
                            // a channelId being set.
                            NotificationChannel notificationChannel = ValidateNotificationChannel(validateNotificationChannelRequest, true, defaultPath);
                            // An empty channelId marks a dll whose global schema failed
                            // validation; it is skipped and not stored.
                            if (string.IsNullOrEmpty(notificationChannel.channelId))
                            {
                                continue;
                            }

                            string globalJson;
                            string alarmJson;
                            // The assembly is loaded a second time here and its raw schema strings
                            // replace the ones on the returned channel.
                            ManageDllExtractions(defaultPath, out globalJson, out alarmJson);
                            notificationChannel.serializedGlobalPropertySchema = globalJson;
                            notificationChannel.serializedAlarmPropertiesSchema = alarmJson;

                            // Sets the same icons that ValidateNotificationChannel already chose;
                            // a dll not listed here keeps the logoUrl that call gave it.
                            switch (dllName)
                            {
                                case "SELVETRO.Notifier.SlackNotification.dll":
                                    notificationChannel.logoUrl = DefaultChannelIconsPath + "slack.svg";
                                    break;

                                case "SELVETRO.Notifier.ServiceNowNotification.dll":
                                    notificationChannel.logoUrl = DefaultChannelIconsPath + "servicenow.svg";
                                    break;

                                case "SELVETRO.Notifier.MicrosoftTeamsNotification.dll":
                                    notificationChannel.logoUrl = DefaultChannelIconsPath + "microsoft-teams.svg";
                                    break;

                                case "SELVETRO.Notifier.SMTP.dll":
                                    notificationChannel.logoUrl = DefaultChannelIconsPath + "smtp.svg";
                                    break;

                                case "SELVETRO.Notifier.PowerShellNotification.dll":
                                    notificationChannel.logoUrl = DefaultChannelIconsPath + "powershell.svg";
                                    break;

                                case "SELVETRO.Notifier.Webhook.dll":
                                    notificationChannel.logoUrl = DefaultChannelIconsPath + "webhook.svg";
                                    break;
                            }
                            // The stored bytes come from the Notifier folder copy, not from the
                            // copy written into the channel folder.
                            B360Database.MonitoringDb.InsertNotificationChannel(notificationChannel, File.ReadAllBytes(defaultPath));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validate the notification channel dll and load the configuration properties.
        /// </summary>
        internal static NotificationChannel ValidateNotificationChannel(ValidateNotificationChannelRequest request, bool isDefaultLoad = false, string defalutPath = "")
        {
            string alarmJson = string.Empty;
            bool isGlobalPropertyValidJson = false;
            // Both flags start false, so a missing or empty schema counts as invalid.
            bool isAlarmpropertyValidJson = false;

            // Resolved even on a default load, because that path is the copy target; it throws
            // ArgumentException for a name resolving outside the channel folder.
            var dllDestinationPath = GetChannelDllPath(request.dllName);
            // A normal call expects the dll to be in the channel folder already; a default load
            // reads it from defalutPath.
            ManageDllExtractions(isDefaultLoad ? defalutPath : dllDestinationPath, out var globalJson, out alarmJson);

            if (!string.IsNullOrEmpty(globalJson))
            {
                //validate json format
                isGlobalPropertyValidJson = ValidateJSON(globalJson);
            }

            if (!string.IsNullOrEmpty(alarmJson))
            {
                //validate json format
                isAlarmpropertyValidJson = ValidateJSON(alarmJson);
            }

            // The global schema is required: without a valid one the result is a channel from the
            // default constructor, whose channelId this method leaves unset.
            if (!isGlobalPropertyValidJson)
            {
                //return by default constructor
                return new NotificationChannel();
            }

            //because alarm property is optional if it's not valid or not available we will write alarm as string.empty
            if (!isAlarmpropertyValidJson)
            {
                alarmJson = string.Empty;
            }

            // The copy lets later Add, Edit and Reconfigure calls read the dll through
            // GetChannelDllPath.
            if (isDefaultLoad)
            {
                // This is used to save nc dll at default path
                File.WriteAllBytes(dllDestinationPath, File.ReadAllBytes(defalutPath));
            }
            string channelName = string.Empty;
            string logoUrl = string.Empty;
            // A dll name not listed here leaves channelName and logoUrl empty.
            switch (request.dllName)
            {
                case "SELVETRO.Notifier.SlackNotification.dll":
                    channelName = "Slack";
                    logoUrl = DefaultChannelIconsPath + "slack.svg";
                    break;

                case "SELVETRO.Notifier.ServiceNowNotification.dll":
                    channelName = "Service Now";
                    logoUrl = DefaultChannelIconsPath + "servicenow.svg";
                    break;

                case "SELVETRO.Notifier.MicrosoftTeamsNotification.dll":
                    channelName = "Microsoft Teams";
                    logoUrl = DefaultChannelIconsPath + "microsoft-teams.svg";
                    break;

                case "SELVETRO.Notifier.SMTP.dll":
                    channelName = "SMTP";
                    logoUrl = DefaultChannelIconsPath + "smtp.svg";
                    break;

                case "SELVETRO.Notifier.PowerShellNotification.dll":
                    channelName = "Powershell Script";
                    logoUrl = DefaultChannelIconsPath + "powershell.svg";
                    break;

                case "SELVETRO.Notifier.Webhook.dll":
                    channelName = "Webhook";
                    logoUrl = DefaultChannelIconsPath + "webhook.svg";
                    break;
            }
            // Each call creates a new random channelId; the channel starts enabled, not
            // configured, with no global property value.
            var notificationChannel = new NotificationChannel()
            {
                channelId = Guid.NewGuid().ToString(),
                channelName = channelName,
                dllName = request.dllName,
                isEnabled = true,
                logoUrl = logoUrl,
                serializedAlarmPropertiesSchema = alarmJson,
                serializedGlobalPropertySchema = globalJson,
                serializedGlobalPropertyValue = string.Empty,
                isConfigured = false,
                version = "1.0"
            };



            return notificationChannel;
        }

        /// <summary>
        /// This method is used to manage notification channels
        /// </summary>
        internal static void ManageNotificationChannel(ManageNotificationChannelRequest request)
        {
            // The shared builder is replaced at the start of every call.
            sb = new StringBuilder();
            // Resolved before the switch, so even Delete throws if dllName resolves outside the
            // channel folder. A blank name returns the folder path unchecked.
            var dllFilePath = GetChannelDllPath(request.notificationChannel.dllName);

            var valRequest = new ValidateNotificationChannelRequest();
            valRequest.channelName = request.notificationChannel.dllName;
            valRequest.dllName = request.notificationChannel.dllName;

            switch (request.operation)
            {
                case NotificationOperation.Add:
                    // Add reads the dll bytes from the channel folder, so the file must already be
                    // there.
                    B360Database.MonitoringDb.InsertNotificationChannel(request.notificationChannel, File.ReadAllBytes(dllFilePath));
                    break;

                case NotificationOperation.Delete:
                    B360Database.MonitoringDb.DeleteNotificationChannel(request.notificationChannel.channelId);
                    break;

                case NotificationOperation.Edit:
                    var isUpdated = false;
                    // A blank dll name updates the channel without reading any dll bytes.
                    if (string.IsNullOrWhiteSpace(request.notificationChannel.dllName))
                    {
                        isUpdated = B360Database.MonitoringDb.ReconfigureNotificationChannelWithoutDll(request.notificationChannel);
                    }
                    else
                    {
                        isUpdated = B360Database.MonitoringDb.ReconfigureNotificationChannel(request.notificationChannel, File.ReadAllBytes(dllFilePath));
                    }

                    // Alarm property values are rewritten only when the database reports that the
                    // channel was updated.
                    if (isUpdated)
                    {
                        ManageAlarmPropertiesValue(request.notificationChannel);
                    }

                    break;

                // Unknown updates only the channel's global property values.
                case NotificationOperation.Unknown:
                    B360Database.MonitoringDb.UpdateGlobalPropertyValues(request.notificationChannel);
                    break;

                case NotificationOperation.Reconfigure:
                    // Unlike Edit, this always reads the dll bytes, so it needs a non-blank
                    // dllName whose file exists in the channel folder.
                    var isConfigured = B360Database.MonitoringDb.ReconfigureNotificationChannel(request.notificationChannel, File.ReadAllBytes(dllFilePath));
                    if (isConfigured)
                    {
                        ManageAlarmPropertiesValue(request.notificationChannel);
                    }

                    break;
            }
        }

        /// <summary>
        /// This method will be returned all the configured alarms for the monitor
        /// </summary>
        internal static ConfiguredAlarms GetConfiguredAlarmsForMonitor(string environmentId, string monitorName)
        {
            return B360Database.MonitoringDb.GetConfiguredAlarmsForMonitor(environmentId, monitorName);
        }
        /// <summary>
        /// Method will collect the down alert triggered count
        /// </summary>
        internal static AlarmCountList GetDownAlertTriggeredCount(DownAlertsCountRequest downAlertsCountRequest)
        {
            return B360Database.MonitoringDb.GetAlertEmailTriggeredCount(downAlertsCountRequest);
        }

        /// <summary>
        /// Method will get the server list of the monitored windows event log.
        /// </summary>
        internal static MoniteredServersList GetMonitoredEventLogServers(string environmentId)
        {
            return B360Database.MonitoringDb.GetMonitoredEventLogServers(environmentId);
        }

        #endregion INTERNAL METHODS

        #region PRIVATE METHODS
        /// <summary>
        /// Returns a full path inside the channel folder for a dll name.
        /// </summary>
        private static string GetChannelDllPath(string dllName)
        {
            var dllPath = basePath + ncDllPath + dllName;
            if (string.IsNullOrWhiteSpace(dllName))
            {
                return dllPath;
            }

            // GetFullPath collapses segments such as "..", so "..\\Other.dll" resolves to the
            // parent folder, fails the prefix check and throws. The length check rejects a name
            // that resolves to the folder itself.
            var dllFolder = Path.GetFullPath(basePath + ncDllPath);
            var fullPath = Path.GetFullPath(dllPath);
            if (!fullPath.StartsWith(dllFolder, StringComparison.OrdinalIgnoreCase) || fullPath.Length == dllFolder.Length)
            {
                throw new ArgumentException("Invalid notification channel library name.", nameof(dllName));
            }
            return fullPath;
        }

        /// <summary>
        /// Extracts the global and alarm schema strings from a channel dll; both stay empty when no
        /// matching class has a public parameterless constructor.
        /// </summary>
        private static void ManageDllExtractions(string filePath, out string globalJson, out string alarmJson)
        {
            globalJson = String.Empty;
            alarmJson = String.Empty;
            // The assembly is loaded from its bytes rather than its path.
            Assembly assembly = Assembly.Load(File.ReadAllBytes(filePath));
            List<Type> channels = new List<Type>();
            foreach (Type type in assembly.GetTypes())
            {
                if (type.GetInterfaces().Any(channelInterface => channelInterface.Name.Contains(NotificationChannelInterfaceName)) && type.IsClass && !type.IsAbstract)
                {
                    channels.Add(type);
                }
            }
            if (channels.Any())
            {
                // Only the first matching class in GetTypes order is used; any further channel
                // classes in the same dll are ignored.
                var type = channels.First();
                var constructor = type.GetConstructor(Type.EmptyTypes);
                if (constructor != null && constructor.IsPublic)
                {
                    // The schema methods are called through dynamic binding, so a class missing
                    // either method throws at run time instead of failing to compile.
                    dynamic myObj = Activator.CreateInstance(type);
                    alarmJson = myObj?.GetAlarmPropertiesSchema();
                    globalJson = myObj?.GetGlobalPropertiesSchema();
                }
            }
        }

        /// <summary>
        /// Reads every stored alarm property value of the channel and writes each one back with a
        /// separate update call.
        /// </summary>
        private static void ManageAlarmPropertiesValue(NotificationChannel notificationChannel)
        {
            var alarmPropertyList = B360Database.MonitoringDb.GetAlarmPropertiesValues(notificationChannel.channelId);
            foreach (NotificationChannelForAlarm nc in alarmPropertyList)
            {
                B360Database.MonitoringDb.UpdateAlarmPropertiesValues(nc);
            }
        }

        /// <summary>
        /// Searches all elements at any depth. A missing Name attribute casts to null, so such
        /// elements match only when attributeValue is null.
        /// </summary>
        private static List<XElement> CheckNodeExistence(string attributeValue, XDocument xDocument)
        {
            return xDocument.Descendants().Where(x => (string)x.Attribute("Name") == attributeValue).ToList<XElement>();
        }

        /// <summary>
        /// A schema counts as valid only if it is a JSON array with at least one
        /// CustomNotificationChannel. Malformed JSON is logged and yields false. The text "null"
        /// deserializes to null, so Count throws, which is caught and also yields false.
        /// </summary>
        private static bool ValidateJSON(string jsonValue)
        {
            try
            {
                return JsonConvert.DeserializeObject<List<SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications.CustomNotificationChannel>>(jsonValue).Count > 0;
            }
            catch (Exception ex)
            {
                LoggingHelper.Error(JsonConvert.SerializeObject(ex));
                return false;
            }
        }

        private static void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            // Warnings and errors are both recorded, each followed by a blank line, in the shared
            // builder.
            if (args.Severity == XmlSeverityType.Warning)
            {
                sb.AppendLine("Warning: Matching schema not found.  No validation occurred.");
                sb.AppendLine();
            }
            else
            {
                sb.AppendLine("Validation error: " + args.Message);
                sb.AppendLine();
            }
        }

        /// <summary>
        /// The writer is flushed but not disposed, so the stream stays open, and it is rewound so
        /// reading starts at the first byte. The caller owns the returned stream.
        /// </summary>
        private static Stream GenerateStreamFromString(string s)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        #endregion PRIVATE METHODS
    }
}
