/*
 * Manages notification channels, which are plug-in assemblies implementing IChannelNotification. A
 * channel DLL is loaded from disk and its first implementing type is created to obtain global and
 * alarm property XML schemas. Those schemas are checked against XSDs embedded in the assembly that
 * defines IChannelNotification, and the channel is then stored in MonitoringDb together with the
 * DLL bytes. Validation messages collect in the static StringBuilder sb, which ValidationCallBack
 * writes to, so sb must be reset before each validation run. Reading channels seeds the defaults
 * from the Notifier folder when the database has none, and reconfiguring a channel merges stored
 * alarm values with its new schema.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database;
using log4net;
using Microsoft.BizTalk.Component.Interop;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace Zalvofen.RenreTro.BusinessService.V2.Alert
{
    class AlertServiceManagement
    {
        /// <summary>
        /// Paths are built by string concatenation onto this base directory, which is why both
        /// folder constants begin with a backslash.
        /// </summary>
        private static string basePath = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Shared buffer of validation messages written by ValidationCallBack;
        /// ValidateNotificationChannel and ManageNotificationChannel replace it before validating,
        /// and any text left in it means the schemas failed.
        /// </summary>
        private static StringBuilder sb;
        /// <summary>
        /// Folder under the base directory that holds channel DLLs for Insert and Reconfigure;
        /// GetNotificationChannelFilePath keeps resolved paths inside it.
        /// </summary>
        private const string ncDllPath = @"\Download\NotificationChannels\Dll\";
        /// <summary>
        /// Folder holding the default notifier DLLs, read only by
        /// RestoreDefaultNotificationChannels.
        /// </summary>
        private const string defaultNCPath = @"\Notifier\";

        /// <summary>
        /// Gets the notification channels.
        /// </summary>
        internal static NotificationChannelList GetNotificationChannels()
        {
            NotificationChannelList notificationChannels = MonitoringDb.GetNotificationChannelList();
            // An empty table triggers a one-time seed from the default folder, then a re-read, so
            // the first call on a fresh database returns the defaults.
            if (notificationChannels.Count <= 0)
            {
                RestoreDefaultNotificationChannels();
                notificationChannels = MonitoringDb.GetNotificationChannelList();
            }
            return GetUserAlarmsDetails(notificationChannels);
        }

        /// <summary>
        /// For every configured BizTalk environment, attaches to each configured channel one
        /// AssociatedAlarms entry listing that environment's user alarms which name the channel,
        /// appending to any list already on the channel. Unconfigured channels, and environments
        /// with no matching alarms, add nothing.
        /// </summary>
        internal static NotificationChannelList GetUserAlarmsDetails(NotificationChannelList notificationChannels)
        {
            UserAlarms userAlarms = new UserAlarms();
            AssociatedAlarms associatedAlarm = new AssociatedAlarms();
            var environmentsSettings = AdminBusinessService.GetAllConfiguredEnvironments();
            var biztalkEnvironments = environmentsSettings.biztalkEnvironments;
            foreach (var setting in biztalkEnvironments)
            {
                var useraAlrmsList = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.MonitoringDb.GetUserAlarms(setting);
                foreach (var nc in notificationChannels)
                {
                    AssociatedAlarmsList associatedAlarmsList = new AssociatedAlarmsList();
                    // Gives every channel a non-null list, so channels without matches come back
                    // with an empty list rather than null.
                    if(nc.associatedAlarmList == null)
                    {
                        nc.associatedAlarmList = new AssociatedAlarmsList();
                    }
                    if (nc.isConfigured)
                    {
                        UserAlarms userAlarmWithChannel = new UserAlarms();
                        foreach (var userAlarm in useraAlrmsList)
                        {
                            if (userAlarm.notificationChannels != null)
                            {
                                foreach (var noticatoinForAlarm in userAlarm.notificationChannels)
                                {
                                    // The alarm is added once per matching entry, so an alarm that
                                    // lists the same channel twice appears twice.
                                    if (noticatoinForAlarm.channelId == nc.channelId)
                                    {
                                        userAlarmWithChannel.Add(userAlarm);
                                    }
                                }
                            }
                        }
                        if (userAlarmWithChannel.Count > 0)
                        {
                            // Example: environment "e1" with two alarms naming this channel gives
                            // one AssociatedAlarms with environmentId "e1" and a two-item
                            // userAlarmList.
                            associatedAlarmsList.AddRange(new AssociatedAlarmsList() { new AssociatedAlarms() { environmentId = setting.id, environmentName = setting.name, userAlarmList = userAlarmWithChannel } });
                            nc.associatedAlarmList.AddRange(associatedAlarmsList);
                        }
                    }
                }

            }

            return notificationChannels;
        }

        /// <summary>
        /// Restores the default notification channels.
        /// </summary>
        internal static void RestoreDefaultNotificationChannels()
        {
            // If the default folder does not exist, nothing is restored and the caller's re-read
            // still returns an empty list.
            if (Directory.Exists(basePath + defaultNCPath))
            {
                string[] filePaths = Directory.GetFiles(basePath + defaultNCPath, "*.dll", SearchOption.TopDirectoryOnly);
                foreach (var filePath in filePaths)
                {
                    if (File.Exists(filePath))
                    {
                        string dllName = Path.GetFileName(filePath);
                        // The common notifier library is skipped and never registered as a
                        // channel.
                        if (dllName != "SELVETRO.Notifier.Common.dll")
                        {
                            string alarmProps = string.Empty;
                            ValidateNotificationChannelRequest request = new ValidateNotificationChannelRequest()
                            {
                                channelName = dllName,
                                dllName = dllName
                            };
                            string targetPath = Path.Combine(basePath + defaultNCPath + dllName);
                            // With isDefaultLoad set, this validates the DLL in the default folder
                            // and copies it into the download folder; a validation error throws
                            // and stops the loop, leaving later DLLs unrestored.
                            NotificationChannel nc = ValidateNotificationChannel(request, true, targetPath);
                            string serializedGlobalProps;
                            // Replaces the JSON schemas that validation produced with the raw XML
                            // strings, which is the form ManageAlarmPropertiesValue later parses.
                            ManageDllExtractions(targetPath, out serializedGlobalProps, out alarmProps);
                            nc.serializedGlobalPropertySchema = serializedGlobalProps;
                            nc.serializedAlarmPropertiesSchema = alarmProps;
                            // Known default channels get their own logo by file name; any other
                            // DLL keeps "logo.png" from ValidateNotificationChannel.
                            if (dllName == "SELVETRO.Notifier.SlackNotification.dll")
                            {
                                nc.logoUrl = "slack.png";
                            }
                            if (dllName == "SELVETRO.Notifier.ServiceNowNotification.dll")
                            {
                                nc.logoUrl = "serviceNow.png";
                            }
                            if (dllName == "SELVETRO.Notifier.MicrosoftTeamsNotification.dll")
                            {
                                nc.logoUrl = "microsoftteams.png";
                            }
                            if (dllName == "SELVETRO.Notifier.SMTP.dll")
                            {
                                nc.logoUrl = "smtp.png";
                            }
                            MonitoringDb.InsertNotificationChannel(nc, File.ReadAllBytes(targetPath));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the notification channel.
        /// </summary>
        /// <param name="request">The request.</param>
        internal static NotificationChannel ValidateNotificationChannel(ValidateNotificationChannelRequest request, bool isDefaultLoad = false, string defalutPath = "")
        {
            // Must be reset before validation so messages from an earlier call cannot fail this
            // one.
            sb = new StringBuilder();
            string alarmXml = string.Empty;
            // Resolved even for a default load, because the DLL is copied to this path on success;
            // a name escaping the download folder throws ArgumentException.
            string notificationChannelFilePath = GetNotificationChannelFilePath(request.dllName);
            string globalXml;
            ManageDllExtractions(isDefaultLoad ? defalutPath : notificationChannelFilePath, out globalXml, out alarmXml);
            // Schema problems are reported through ValidationCallBack into sb rather than thrown,
            // but an empty schema string, as when no implementing type is found, makes XmlReader
            // throw for the missing root element.
            GlobalPropertiesValidation(globalXml);
            AlarmPropertiesValidation(alarmXml);

            // Warnings count too: any collected text fails validation, and the exception message
            // carries all of it.
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                throw new Exception(sb.ToString());
            }
            else
            {
                if (isDefaultLoad)
                {
                    // Copies the default DLL into the download folder so later Insert and
                    // Reconfigure calls, which read from there, can find it.
                    File.WriteAllBytes(notificationChannelFilePath, File.ReadAllBytes(defalutPath));
                }
                // A new channel starts enabled but unconfigured, with a fresh GUID. For a default
                // load the name drops ".dll", so "SELVETRO.Notifier.SMTP.dll" becomes
                // "SELVETRO.Notifier.SMTP"; Replace removes every occurrence.
                return new NotificationChannel
                {
                    channelId = Guid.NewGuid().ToString(),
                    channelName = isDefaultLoad ? request.channelName.Replace(".dll", "") : request.channelName,
                    dllName = request.dllName,
                    isEnabled = true,
                    logoUrl = "logo.png",
                    serializedAlarmPropertiesSchema = JsonConvert.SerializeXNode(XDocument.Parse(alarmXml)),
                    serializedGlobalPropertySchema = JsonConvert.SerializeXNode(XDocument.Parse(globalXml)),
                    serializedGlobalPropertyValue = string.Empty,
                    isConfigured = false,
                    version = "1.0"
                };
            }
        }

        /// <summary>
        /// Manages the notification channel.
        /// </summary>
        /// <param name="request">The request.</param>
        internal static void ManageNotificationChannel(ManageNotificationChannelRequest request)
        {
            sb = new StringBuilder();
            // The path is resolved for every operation, so even Delete and Update throw if dllName
            // leaves the download folder.
            string notificationChannelFilePath = GetNotificationChannelFilePath(request.notificationChannel.dllName);
            string alarmXml = string.Empty;
            ValidateNotificationChannelRequest validateRequest = new ValidateNotificationChannelRequest()
            {
                channelName = request.notificationChannel.dllName,
                dllName = request.notificationChannel.dllName
            };
            if (request.operation == NotificationOperation.Insert || request.operation == NotificationOperation.Reconfigure)
            {
                // The returned channel is discarded; the call is used only so that invalid schemas
                // throw before anything is written.
                ValidateNotificationChannel(validateRequest);
                string serializedGlobalProps;
                // The request's schemas are overwritten with the raw XML taken from the DLL now in
                // the download folder.
                ManageDllExtractions(notificationChannelFilePath, out serializedGlobalProps, out alarmXml);
                request.notificationChannel.serializedGlobalPropertySchema = serializedGlobalProps;
                request.notificationChannel.serializedAlarmPropertiesSchema = alarmXml;
            }
            switch (request.operation)
            {
                case NotificationOperation.Insert:
                    MonitoringDb.InsertNotificationChannel(request.notificationChannel, File.ReadAllBytes(notificationChannelFilePath));
                    break;
                case NotificationOperation.Delete:
                    MonitoringDb.DeleteNotificationChannel(request.notificationChannel.channelId);
                    break;
                case NotificationOperation.Update:
                    MonitoringDb.UpdateNotificationChannel(request.notificationChannel);
                    break;
                case NotificationOperation.InsertGlobalPropertyValues:
                    MonitoringDb.UpdateGlobalPropertyValues(request.notificationChannel);
                    break;
                case NotificationOperation.Reconfigure:
                    // Stored alarm values are migrated only when the database reports that the
                    // alarm schema changed; operations not listed in this switch do nothing.
                    bool isAlarmSchemaChanged = MonitoringDb.ReconfigureNotificationChannel(request.notificationChannel, File.ReadAllBytes(notificationChannelFilePath));
                    if (isAlarmSchemaChanged)
                    {
                        ManageAlarmPropertiesValue(request.notificationChannel);
                    }
                    break;
            }
        }

        /// <summary>
        /// Gets the configured alarms for monitor.
        /// </summary>
        /// <param name="environmentId">The environment identifier.</param>
        /// <param name="monitorName">Name of the monitor.</param>
        internal static ConfiguredAlarms GetConfiguredAlarmsForMonitor(string environmentId, string monitorName)
        {
            return MonitoringDb.GetConfiguredAlarmsForMonitor(environmentId, monitorName);
        }

        internal static AlarmCountList GetDownAlertTriggeredCount(DownAlertsCountRequest downAlertsCountRequest)
        {
            return MonitoringDb.GetAlertEmailTriggeredCount(downAlertsCountRequest);
        }
        internal static MoniteredServersList GetMonitoredEventLogServers(string environmentId)
        {
            return MonitoringDb.GetMonitoredEventLogServers(environmentId);
        }

        private static string GetNotificationChannelFilePath(string dllName)
        {
            string baseFolder = Path.GetFullPath(basePath + ncDllPath);
            string filePath = Path.GetFullPath(Path.Combine(basePath + ncDllPath + dllName));
            if (!filePath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid notification channel file name.");
            }
            return filePath;
        }

        /// <summary>
        /// Loads the assembly from its bytes and uses the first type assignable to
        /// IChannelNotification. If there is no such type, or it lacks a public parameterless
        /// constructor, both outputs stay empty strings.
        /// </summary>
        private static void ManageDllExtractions(string filePath, out string globalXml, out string alarmXml)
        {
            globalXml = string.Empty;
            alarmXml = string.Empty;
            var sample = typeof(SELVETRO.Notifier.Common.IChannelNotification);
            Assembly ncAssembly = Assembly.Load(File.ReadAllBytes(filePath));
            var types = ncAssembly.GetTypes().Where(x => sample.IsAssignableFrom(x)).ToList();
            if (types.Any())
            {
                Type type = types.First();
                ConstructorInfo ci = type.GetConstructor(Type.EmptyTypes);
                if (ci != null && ci.IsPublic)
                {
                    SELVETRO.Notifier.Common.IChannelNotification iChannel = (SELVETRO.Notifier.Common.IChannelNotification)Activator.CreateInstance(type);
                    alarmXml = iChannel.GetAlarmPropertiesSchema();
                    globalXml = iChannel.GetGlobalPropertiesSchema();
                }
            }
        }

        /// <summary>
        /// For each stored alarm value document, adds the Name-bearing elements the new schema has
        /// but the value lacks, then removes those the schema no longer has. Example: value A,B
        /// with schema B,C becomes B,C.
        /// </summary>
        private static void ManageAlarmPropertiesValue(NotificationChannel notificationChannel)
        {
            NotificationChannelForAlarmList nofityAlarmList = MonitoringDb.GetAlarmPropertiesValues(notificationChannel.channelId);
            foreach (var notifyAlarm in nofityAlarmList)
            {
                XDocument doc = XDocument.Parse(notifyAlarm.serializedAlarmPropertyValue);
                XDocument newDoc = XDocument.Parse(notificationChannel.serializedAlarmPropertiesSchema);

                List<XElement> docElements = doc.Descendants().Where(e => e.Attribute("Name") != null).ToList();
                List<XElement> newDocElements = newDoc.Descendants().Where(e => e.Attribute("Name") != null).ToList();

                // Lookups run against this snapshot taken before additions, so elements appended
                // to doc do not affect the existence check.
                XDocument docCopy = new XDocument(doc);
                foreach (var newDocEle in newDocElements)
                {
                    var nodeExistenceList = CheckNodeExistence(newDocEle.Attribute("Name").Value, docCopy);
                    if (nodeExistenceList.Count == 0)
                    {
                        // A new element is appended at the root, wherever it sat in the schema;
                        // because it already has a parent in newDoc, LINQ to XML adds a copy of
                        // it.
                        doc.Root.Add(newDocEle);
                    }
                }
                XDocument newDocCopy = new XDocument(newDoc);
                foreach (var docEle in docElements)
                {
                    var nodeExistenceList = CheckNodeExistence(docEle.Attribute("Name").Value, newDocCopy);
                    if (nodeExistenceList.Count == 0)
                    {
                        // XAttribute has no == overload, so this matches by reference and removes
                        // only the element that owns docEle's attribute instance.
                        doc.Descendants().Where(ele => ele.Attribute("Name") == docEle.Attribute("Name")).Remove();
                    }
                }
                notifyAlarm.serializedAlarmPropertyValue = doc.ToString();
                MonitoringDb.UpdateAlarmPropertiesValues(notifyAlarm);
            }
        }

        private static List<XElement> CheckNodeExistence(string attributeValue, XDocument xDocument)
        {
            // Searches every depth; the string cast yields null for elements without a Name
            // attribute, so they never match.
            List<XElement> nodeExistenceList = xDocument.Descendants().Where(x => (string)x.Attribute("Name") == attributeValue).ToList();
            return nodeExistenceList;
        }

        /// <summary>
        /// The base types XSD is loaded alongside GlobalProperties.xsd, both read from resources of
        /// the assembly that defines IChannelNotification.
        /// </summary>
        private static void GlobalPropertiesValidation(string globalXml)
        {
            Assembly asm = typeof(SELVETRO.Notifier.Common.IChannelNotification).Assembly;
            XmlSchemaSet schemas = new XmlSchemaSet();
            using (XmlReader reader = XmlReader.Create(asm.GetManifestResourceStream("SELVETRO.Notifier.Common.Schemas.BaseTypes.xsd")))
            {
                schemas.Add("http://www.renretro.com/alarms/notification/basetypes", reader);
            }
            using (XmlReader reader = XmlReader.Create(asm.GetManifestResourceStream("SELVETRO.Notifier.Common.Schemas.GlobalProperties.xsd")))
            {
                schemas.Add("http://www.renretro.com/alarms/notification/properties", reader);
            }
            Validate(GenerateStreamFromString(globalXml), schemas);
        }

        /// <summary>
        /// Same as GlobalPropertiesValidation but checks against AlarmProperties.xsd under the same
        /// properties namespace.
        /// </summary>
        private static void AlarmPropertiesValidation(string alarmXml)
        {
            Assembly asm = typeof(SELVETRO.Notifier.Common.IChannelNotification).Assembly;
            XmlSchemaSet schemas = new XmlSchemaSet();
            using (XmlReader reader = XmlReader.Create(asm.GetManifestResourceStream("SELVETRO.Notifier.Common.Schemas.BaseTypes.xsd")))
            {
                schemas.Add("http://www.renretro.com/alarms/notification/basetypes", reader);
            }
            using (XmlReader reader = XmlReader.Create(asm.GetManifestResourceStream("SELVETRO.Notifier.Common.Schemas.AlarmProperties.xsd")))
            {
                schemas.Add("http://www.renretro.com/alarms/notification/properties", reader);
            }
            Validate(GenerateStreamFromString(alarmXml), schemas);
        }

        private static void Validate(Stream xml, XmlSchemaSet schemaSet)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            {
                settings.Schemas = schemaSet;
                settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);
                settings.ValidationType = ValidationType.Schema;
            }
            // Reading to the end triggers schema validation; problems arrive through
            // ValidationCallBack instead of as exceptions.
            using (XmlReader reader = XmlReader.Create(xml, settings))
            {
                while (reader.Read()) ;
                reader.Close();
            }
        }

        private static void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            if (args.Severity == XmlSeverityType.Warning)
            {
                // Warnings get a fixed message rather than args.Message; a blank line separates
                // entries.
                sb.AppendLine("Warning: Matching schema not found.  No validation occurred.");
                sb.AppendLine();
            }
            else
            {
                sb.AppendLine("Validation error: " + args.Message);
                sb.AppendLine();
            }
        }

        private static Stream GenerateStreamFromString(string s)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            // Rewinds the stream so the reader starts at the beginning of the written text.
            stream.Position = 0;
            return stream;
        }
    }
}
