/*
 * Converts stored notification channel properties from XML to a JSON schema, copies notification
 * channel icon files, and runs the pin-to-dashboard widget migration inside a transaction. Alarm
 * channels are read per environment and saved one at a time. System alert channels are converted
 * in memory and written back as one serialized collection. The icon copy and the widget migration
 * log exceptions instead of throwing, while the two channel migrations let them propagate.
 */
using Zalvofen.RenreTro.BusinessService.Utility.NotificationChannelMigration;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using System.IO;
using System.Transactions;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using XmlSerializerHelper = SELVETRO.Notifier.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public partial class MigrationHelper
    {
        /// <summary>
        /// Only alarms whose notificationChannels is non-null are touched, and each channel is
        /// saved as soon as it is converted.
        /// </summary>
        private static void AlarmNotificationChannelsMigration(BizTalkEnvironmentSettings bizTalkEnvironmentSettings)
        {
            NotificationChannelMigrationService notificationChannelMigrationService = new NotificationChannelMigrationService();
            foreach (BizTalkEnvironmentSetting eachEnvironment in bizTalkEnvironmentSettings)
            {
                var alarmsCollection = B360Database.MonitoringDb.GetUserAlarms(eachEnvironment);
                foreach (var eachAlarm in alarmsCollection)
                {
                    if (eachAlarm.notificationChannels != null)
                    {
                        foreach (var eachNotification in eachAlarm.notificationChannels)
                        {
                            // Correcting Schema
                            XmlDocument xmlDoc = new XmlDocument();
                            // LoadXml throws XmlException if the stored value is not well-formed
                            // XML, and nothing in this method catches it.
                            xmlDoc.LoadXml(eachNotification.serializedAlarmPropertyValue);
                            // Json.NET keeps the XML root element as the top-level property, so
                            // <a><b>1</b></a> becomes {"a":{"b":"1"}} before the schema mapping.
                            string serializeXmlNode = JsonConvert.SerializeXmlNode(xmlDoc);
                            // Resolving schema changes
                            string notificationChannelJson = JsonConvert.SerializeObject(notificationChannelMigrationService.GetAlarmPropertiesSchema(serializeXmlNode));

                            // Updating Table
                            eachNotification.serializedAlarmPropertyValue = notificationChannelJson;
                            B360Database.MonitoringDb.UpdateAlarmPropertiesValues(eachNotification);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every channel is converted before any write, so a parse failure on any channel means
        /// nothing is updated.
        /// </summary>
        private static void SystemAlertsNotificationMigration()
        {
            NotificationChannelMigrationService notificationChannelMigrationService = new NotificationChannelMigrationService();
            AdminNotificationChannels notificationChannels = B360Database.AdminDb.GetAdminNotificationChannels();
            if (notificationChannels != null)
            {
                foreach (var eachChannel in notificationChannels)
                {
                    // Correcting serializedChannelProperties schema
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(eachChannel.serializedChannelProperties);
                    string serializeXmlNode = JsonConvert.SerializeXmlNode(xmlDoc);
                    // Resolving notification properties schema changes
                    string notificationChannelJson = JsonConvert.SerializeObject(notificationChannelMigrationService.GetAlarmPropertiesSchema(serializeXmlNode));
                    eachChannel.serializedChannelProperties = notificationChannelJson;
                }

                // The serializer escapes the JSON-converted property strings inside the XML;
                // replacing &lt; and &gt; restores the raw angle brackets before the whole
                // collection is written back in one update.
                string updatedData = XmlSerializerHelper.Serialize<AdminNotificationChannels>(notificationChannels).OuterXml.Replace("&lt;", "<").Replace("&gt;", ">"); ;

                // Skips the update when serialization yields an empty string.
                if (!string.IsNullOrEmpty(updatedData))
                {
                    B360Database.AdminDb.UpdateAdminNotificationChannels(updatedData);
                }
            }
        }

        private static void NotificationChannelIconsMigration()
        {
            try
            {
                // Searches the whole tree under the application base directory for a folder named
                // "notification-channels" whose path contains "images", and takes the first match
                // as the destination. The source is a folder named "Images" whose path contains
                // "NotificationChannels".
                var destinationFolderPath = Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory, "notification-channels", SearchOption.AllDirectories).FirstOrDefault(x => x.Contains("images"));
                var SourceFolderPath = Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory, "Images", SearchOption.AllDirectories).FirstOrDefault(x => x.Contains("NotificationChannels"));

                // If either folder is not found, the copy is silently skipped.
                if(!string.IsNullOrEmpty(SourceFolderPath) && !string.IsNullOrEmpty(destinationFolderPath))
                {
                    DirectoryInfo source = new DirectoryInfo(SourceFolderPath);
                    DirectoryInfo target = new DirectoryInfo(destinationFolderPath);
                    CopyFilesRecursively(source, target);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged as JSON and not rethrown, so migration continues.
                LoggingHelper.Error(LoggingArea.General, JsonConvert.SerializeObject(ex));
            }
        }

        /// <summary>
        /// Subdirectories are recreated first, then files are copied level by level.
        /// CreateSubdirectory tolerates existing folders, but CopyTo without overwrite throws
        /// IOException for a file that already exists in the target.
        /// </summary>
        public static void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
        {
            foreach (DirectoryInfo dir in source.GetDirectories())
                CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name));
            foreach (FileInfo file in source.GetFiles())
                file.CopyTo(Path.Combine(target.FullName, file.Name));
        }

        /// <summary>
        /// Method to execute the migration script for the Pin To Dashboard V10 feature.
        /// </summary>
        public static PinToDashboardWidgetMigrationStatus PinToDashboardWidgetMigrationV10()
        {
            // isSuccessfulMigration starts false and is set to true only after Complete is
            // reached.
            PinToDashboardWidgetMigrationStatus status = new PinToDashboardWidgetMigrationStatus();
            using (TransactionScope transactionScope = DatabaseManager.CreateTransactionScope())
            {
                try
                {
                    // Run the migration
                    status.orphanedWidgetDetails = PinnedWidgetMigration();
                    
                    // Complete marks the scope to commit when it is disposed. If
                    // PinnedWidgetMigration throws, Complete is skipped and disposal rolls the
                    // work back.
                    transactionScope.Complete();
                    status.isSuccessfulMigration = true;
                }
                catch (Exception ex)
                {
                    LoggingHelper.Error(LoggingArea.General, JsonConvert.SerializeObject(ex));
                }
            }

            // After a failure the status still carries its default values, and the error appears
            // only in the log.
            return status;
        }       
    }
}
