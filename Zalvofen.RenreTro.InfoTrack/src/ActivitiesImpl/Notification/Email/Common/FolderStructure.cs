/*
 * Works out and creates the folder layout that outbound email handling uses under the executing
 * directory: an OutboundEmails root holding Pickup, Bad and Log, plus ServiceInstancesArchive and
 * Attachments alongside it. CheckAndCreateDirectoryStructure is the entry point, and the path
 * getters serve both the creation step and other callers. No state is kept, because each getter
 * rebuilds its path from InfoTrackHelper.GetExecutingDirectory on every call.
 */
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using System;
using System.IO;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common
{
    class FolderStructure
    {
        private const string ROOT_FOLDER_NAME = "OutboundEmails";
        private const string PICKUP_FOLDER_NAME = "Pickup";
        private const string BAD_FOLDER_NAME = "Bad";
        private const string LOG_FOLDER_NAME = "Log";
        private const string SERVICE_INSTANCES_ARCHIEVE_PATH = "ServiceInstancesArchive";        
        private const string ATTACHMENTS_FOLDER = "Attachments";

        /// <summary>
        /// Runs the creation step and, on any exception, logs a generic info message and rethrows,
        /// so the caller still sees the failure.
        /// </summary>
        internal static void CheckAndCreateDirectoryStructure()
        {
            try
            {

                CreateDirectoryStructure();
            }
            catch (Exception ex)
            {
                Logger.Info(InfotrackServiceType.CreateMailActivity, "Exception occured while creating the Email folder structure");
                // A bare throw keeps the original exception and its stack trace instead of
                // starting a new one here.
                throw;
            }
        }

        /// <summary>
        /// Checks and creates each folder in turn, root first; Directory.CreateDirectory does
        /// nothing for a folder that already exists and also creates missing parents, so the Exists
        /// checks only skip calls that would do nothing.
        /// </summary>
        private static void CreateDirectoryStructure()
        {
            string searchFolderRoot = GetEmailRootFolderPath();
            if (!Directory.Exists(searchFolderRoot))
            {
                Directory.CreateDirectory(searchFolderRoot);
            }

            string watchFolderSent = GetEmailPickupFolderPath();
            if (!Directory.Exists(watchFolderSent))
            {
                Directory.CreateDirectory(watchFolderSent);
            }

            string watchFolderLog = GetEmailLogFolderPath();
            if (!Directory.Exists(watchFolderLog))
            {
                Directory.CreateDirectory(watchFolderLog);
            }

            string watchFolderError = GetEmailBadFolderPath();
            if (!Directory.Exists(watchFolderError))
            {
                Directory.CreateDirectory(watchFolderError);
            }
            // The archive and attachments folders sit directly under the executing directory, not
            // inside OutboundEmails.
            string archieveFolder = GetServiceInstanceArchiveFolderPath();
            if (!Directory.Exists(archieveFolder))
            {
                Directory.CreateDirectory(archieveFolder);
            }

            string attachmentsPath = GetAttachmentsFolder();
            if (!Directory.Exists(attachmentsPath))
            {
                Directory.CreateDirectory(attachmentsPath);
            }            

            // Logging runs only after every folder has been created; if any create throws, none of
            // these lines is written.
            Logger.Info(InfotrackServiceType.CreateMailActivity, $"Outbound Folder : {searchFolderRoot}");
            Logger.Info(InfotrackServiceType.CreateMailActivity, $"Outbound Folder (Pickup) : {watchFolderSent}");
            Logger.Info(InfotrackServiceType.CreateMailActivity, $"Outbound Folder (Bad) : {watchFolderError}");
            Logger.Info(InfotrackServiceType.CreateMailActivity, $"Outbound Folder (Log) : {watchFolderLog}");
            Logger.Info(InfotrackServiceType.CreateMailActivity, $"Attachments Folder : {attachmentsPath}");
        }

        internal static string GetEmailRootFolderPath()
        {
            return Path.Combine(InfoTrackHelper.GetExecutingDirectory(), ROOT_FOLDER_NAME);
        }

        internal static string GetEmailPickupFolderPath()
        {
            // The subfolder is passed as one segment with an embedded backslash, which
            // Path.Combine appends unchanged; with an executing directory of C:\App this gives
            // C:\App\OutboundEmails\Pickup.
            return Path.Combine(InfoTrackHelper.GetExecutingDirectory(), $"{ROOT_FOLDER_NAME}\\{PICKUP_FOLDER_NAME}");
        }

        internal static string GetEmailBadFolderPath()
        {
            return Path.Combine(InfoTrackHelper.GetExecutingDirectory(), $"{ROOT_FOLDER_NAME}\\{BAD_FOLDER_NAME}");
        }

        internal static string GetEmailLogFolderPath()
        {
            return Path.Combine(InfoTrackHelper.GetExecutingDirectory(), $"{ROOT_FOLDER_NAME}\\{LOG_FOLDER_NAME}");
        }

        /// <summary>
        /// With an executing directory of C:\App this gives C:\App\ServiceInstancesArchive, a
        /// sibling of the OutboundEmails root.
        /// </summary>
        internal static string GetServiceInstanceArchiveFolderPath()
        {
            return Path.Combine(InfoTrackHelper.GetExecutingDirectory(), SERVICE_INSTANCES_ARCHIEVE_PATH);
        }

        internal static string GetAttachmentsFolder()
        {
            return Path.Combine(InfoTrackHelper.GetExecutingDirectory(), ATTACHMENTS_FOLDER);
        }
    }
}
