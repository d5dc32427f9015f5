/*
 * Serves three static admin operations over system-wide settings: reading the configured regional
 * setting, reading the global properties as a name/value list, and writing changes back to them.
 * Each operation first calls ApiSecurityHelper.ValidateApiOperationAuthorization with a null first
 * argument and its own AdminServiceOperation value, before any data is read or written. Reads go
 * through Helper.GetConfiguredSystemRegionalSetting and B360Database.AdminDb getters. Writes go
 * through AdminDb update methods keyed by GlobalProperties constants. ManageGlobalProperties
 * checks and stores each pair in input order, so an exception partway through leaves the earlier
 * pairs already written.
 */
using System;
using System.Dynamic;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using Microsoft.BizTalk.ExplorerOM;
using Microsoft.BizTalk.Deployment.Binding;
using Microsoft.BizTalk.Operations;
using System.Transactions;
using System.Management;
using System.Globalization;
using System.Security.Principal;
using System.Data.SqlClient;
using Microsoft.BizTalk.Tracking.BasicTypes;
using System.DirectoryServices;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Model;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers;
using Zalvofen.RenreTro.Gateway.Interfaces;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;


namespace Zalvofen.RenreTro.BusinessService.Main
{
    [System.ComponentModel.LicenseProvider(typeof(RenreTroLicenseProvider))]
    public partial class AdminBusinessService 
    {
        /// <summary>
        /// Returns the regional setting from Helper wrapped in a response. The authorization call
        /// comes before the setting is read, so a rejected caller gets nothing back.
        /// </summary>
        public static GetConfiguredSystemRegionalSettingResponse GetConfiguredSystemRegionalSetting()
        {
            // The response is built only after authorization returns, which is why success is set
            // to true unconditionally here.
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetConfiguredSystemRegionalSetting); GetConfiguredSystemRegionalSettingResponse response = new GetConfiguredSystemRegionalSettingResponse
            {
                success = true,
                regionalSetting = Helper.GetConfiguredSystemRegionalSetting()
            };

            return response;
        }

        /// <summary>
        /// Collects the global properties into one NameValueList, reading each value from its own
        /// AdminDb getter on every call.
        /// </summary>
        public static GetSystemGlobalPropertiesResponse GetSystemGlobalProperties()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetSystemGlobalProperties);
            // The regional setting is read once and supplies two entries, the time zone id and the
            // date-time format.
            var regionalSetting = Helper.GetConfiguredSystemRegionalSetting();
            NameValue timeZone = new NameValue { PropKey = GlobalProperties.SYSTEM_TIME_ZONE_ID, PropValue = regionalSetting.timezone.timezoneId };
            NameValue dateTimeFormat = new NameValue { PropKey = GlobalProperties.SYSTEM_DATE_TIME_FORMAT, PropValue = regionalSetting.datetimeFormat };
            // A null from the getter falls back to "10,25,100", so this entry always has a value
            // even before one has been stored.
            NameValue maxMatchesList = new NameValue { PropKey = GlobalProperties.MAX_MATCHES_LIST, PropValue = B360Database.AdminDb.GetMaxMatchesList() ?? "10,25,100" };
            // Numeric values are turned into text with the invariant culture, so the string a
            // client sees does not depend on the server's current culture.
            NameValue customQuerySetting = new NameValue { PropKey = GlobalProperties.CUSTOM_SQL_MAX_ROW_COUNT, PropValue = B360Database.AdminDb.GetCustomSqlMaxRowCount().ToString(CultureInfo.InvariantCulture) };
            NameValue maxAttachment = new NameValue { PropKey = GlobalProperties.MAX_ATTACHMENT_COUNT, PropValue = B360Database.AdminDb.GetMaxAttachmentsCount().ToString(CultureInfo.InvariantCulture) };
            NameValue AutoCorrectResetInterval = new NameValue { PropKey = GlobalProperties.AUTOCORRECT_RESET_INTERVAL, PropValue = B360Database.AdminDb.GetAutoCorrectResetInterval().ToString(CultureInfo.InvariantCulture) };
            NameValue maxAttachmentsSizeInMB = new NameValue { PropKey = GlobalProperties.MAX_ATTACHMENT_SIZE_IN_MB, PropValue = B360Database.AdminDb.GetMaxAttachmentSizeInMB().ToString(CultureInfo.InvariantCulture) };
            // From here on, values are passed through as the getters return them, with no
            // fallback, so an unset property can reach the client as null.
            NameValue archiveLocation = new NameValue { PropKey = GlobalProperties.ARCHIVE_LOCATION, PropValue = B360Database.AdminDb.GetArchiveLocation() };
            NameValue livefeedPollingInterval = new NameValue { PropKey = GlobalProperties.LIVE_FEED_POLLING_INTERVAL, PropValue = B360Database.AdminDb.GetLiveFeedPollingInterval() };
            NameValue liveFeedDisplayCount = new NameValue { PropKey = GlobalProperties.LIVE_FEED_DISPLAY_COUNT, PropValue = B360Database.AdminDb.GetLiveFeedDisplayCount() };
            NameValue liveFeedIsEnabled = new NameValue { PropKey = GlobalProperties.IS_LIVE_FEED_ENABLED, PropValue = B360Database.AdminDb.GetLiveFeedIsEnabled() };
            NameValue NewRelicLicense = new NameValue { PropKey = GlobalProperties.NEWRELIC_LICENSE, PropValue = B360Database.AdminDb.GetNewRelicLicense() };
            NameValue esbExceptionURL = new NameValue { PropKey = GlobalProperties.ESB_EXCEPTION_URL, PropValue = B360Database.AdminDb.GetESBExceptionURL() };
            NameValue serverDownloadpath = new NameValue { PropKey = GlobalProperties.SERVER_DOWNLOAD_PATH, PropValue = B360Database.AdminDb.GetServerDownloadPath() };
            NameValue isGroupByDescriptionEnabled = new NameValue { PropKey = GlobalProperties.IS_GROUPBY_DESCRIPTION, PropValue = B360Database.AdminDb.GetIsGroupByDescription() };
            NameValue emailErrorDescriptionCountforGrouping = new NameValue { PropKey = GlobalProperties.EMAIL_ERROR_DESCRIPTION_LIST_COUNT, PropValue = B360Database.AdminDb.GetEmailErrorListCount() };
            NameValue emailErrorDescriptionCharCount = new NameValue { PropKey = GlobalProperties.EMAIL_ERROR_DESCRIPTION_CHAR_COUNT, PropValue = B360Database.AdminDb.GetEmailErrorDescriptionCharCount() };
            NameValue isNTUserGroupCacheEnabled = new NameValue { PropKey = GlobalProperties.IS_NTUSERGROUP_CACHE_ENABLED, PropValue = B360Database.AdminDb.GetNTUserGroupCacheIsEnabled() };
            NameValue adminUsersEmail = new NameValue { PropKey = GlobalProperties.ADMIN_USERS_EMAIL, PropValue = B360Database.AdminDb.GetAdminUsersEmail() };
            NameValue isAlertOnMonitorErrorEnabled = new NameValue { PropKey = GlobalProperties.IS_ALERT_ON_MONITOR_ERROR, PropValue = B360Database.AdminDb.GetIsAlertOnMonitorErrorEnabled() };
            NameValue bamTimeZoneId = new NameValue { PropKey = GlobalProperties.BAM_TIME_ZONE_ID, PropValue = B360Database.AdminDb.GetBAMTimeZoneId() };
            // The default email template has no dedicated getter and is read through the generic
            // lookup by its key.
            NameValue defaultEmailNotificationTemplate = new NameValue { PropKey = GlobalProperties.DEFAULT_EMAIL_TEMPLATE, PropValue = B360Database.AdminDb.GetGlobalPropertyValue(GlobalProperties.DEFAULT_EMAIL_TEMPLATE) };
            NameValue mbvToolDBDirectory = new NameValue { PropKey = GlobalProperties.BHM_TOOL_DIRECTORY, PropValue = B360Database.AdminDb.GetMBVToolDirectory() };
            NameValue renreTroHostedURL = new NameValue { PropKey = GlobalProperties.RENRETRO_HOSTED_URL, PropValue = B360Database.AdminDb.GetRenreTroHostedURL() };

            // The list order differs from the order the entries are built in, so clients should
            // find entries by PropKey and not by position. ADMIN_NOTIFICATION_CHANNELS is accepted
            // by ManageGlobalProperties but is not among the entries returned here.
            return new GetSystemGlobalPropertiesResponse
            {
                success = true,
                globalProperties = new NameValueList { timeZone, dateTimeFormat, maxMatchesList, customQuerySetting, maxAttachment, maxAttachmentsSizeInMB, archiveLocation, livefeedPollingInterval, liveFeedDisplayCount, liveFeedIsEnabled, NewRelicLicense, esbExceptionURL, serverDownloadpath, adminUsersEmail, emailErrorDescriptionCountforGrouping, emailErrorDescriptionCharCount, isNTUserGroupCacheEnabled, isAlertOnMonitorErrorEnabled, bamTimeZoneId, defaultEmailNotificationTemplate, isGroupByDescriptionEnabled, AutoCorrectResetInterval, mbvToolDBDirectory, renreTroHostedURL }
            };
        }

        /// <summary>
        /// Checks and stores each supplied property. Keys are matched by a chain of independent
        /// ifs, so a key that matches none of them passes the empty check and is then skipped
        /// without error. A key supplied twice is handled twice, in list order.
        /// </summary>
        public static ManageGlobalPropertiesResponse ManageGlobalProperties(NameValueList nameValueList)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.ManageGlobalProperties);
            // Pairs are handled one at a time. There is no enclosing transaction in this method,
            // so values written before a failing pair stay written.
            foreach (var nameValue in nameValueList)
            {
                // Applies to every pair, recognised key or not, so a null or empty value stops the
                // whole call at that pair.
                if (string.IsNullOrEmpty(nameValue.PropValue))
                {
                    throw new Exception(string.Format("Supplied Value for Key {0} cannot be empty", nameValue.PropKey));
                }
                // Each comma-separated piece must parse as an int before anything is stored. For
                // example, "10,25,100" passes, and "10, 25" also passes because int.TryParse
                // accepts surrounding whitespace by default. "10,,25" fails on its empty middle
                // piece.
                if (nameValue.PropKey == GlobalProperties.MAX_MATCHES_LIST)
                {
                    int number;
                    //validate if valid integer
                    foreach (var val in nameValue.PropValue.Split(','))
                    {
                        if (!int.TryParse(val, out number))
                        {
                            throw new Exception("all supplied values must be integer");
                        }
                    }

                    // Reached only after every piece has parsed. The original text is stored, not
                    // a normalised form of the parsed numbers.
                    B360Database.AdminDb.UpdateMaxMatchesList(nameValue.PropValue);
                }

                // verify prop is custom row limit else , set prop as usual
                if (nameValue.PropKey == GlobalProperties.CUSTOM_SQL_MAX_ROW_COUNT)
                {
                    //validate if valid integer
                    int number;
                    // Any value that int.TryParse accepts passes, including zero and negative
                    // numbers. The original string, not the parsed number, is what gets stored.
                    if (!int.TryParse(nameValue.PropValue, out number))
                    {
                        throw new Exception("Maximum row count for custom SQL query must be integer");
                    }

                    B360Database.AdminDb.UpdateCustomSQLRowLimit(nameValue.PropValue);
                }

                // Date-time format and time zone use dedicated update methods and have no format
                // check in this method.
                if (nameValue.PropKey == GlobalProperties.SYSTEM_DATE_TIME_FORMAT)
                {
                    B360Database.AdminDb.UpdateSystemDateTimeFormat(nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.SYSTEM_TIME_ZONE_ID)
                {
                    B360Database.AdminDb.UpdateSystemTimeZoneId(nameValue.PropValue);
                }
                // This key and the ones after it are stored through the generic
                // UpdateGlobalPropertyValue under the same constant. Apart from the empty check,
                // their values are written exactly as given, with no parsing here.
                if (nameValue.PropKey == GlobalProperties.MAX_ATTACHMENT_COUNT)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.MAX_ATTACHMENT_COUNT, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.MAX_ATTACHMENT_SIZE_IN_MB)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.MAX_ATTACHMENT_SIZE_IN_MB, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.ARCHIVE_LOCATION)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.ARCHIVE_LOCATION, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.LIVE_FEED_POLLING_INTERVAL)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.LIVE_FEED_POLLING_INTERVAL, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.LIVE_FEED_DISPLAY_COUNT)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.LIVE_FEED_DISPLAY_COUNT, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.IS_LIVE_FEED_ENABLED)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.IS_LIVE_FEED_ENABLED, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.NEWRELIC_LICENSE)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.NEWRELIC_LICENSE, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.ESB_EXCEPTION_URL)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.ESB_EXCEPTION_URL, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.SERVER_DOWNLOAD_PATH)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.SERVER_DOWNLOAD_PATH, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.IS_GROUPBY_DESCRIPTION)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.IS_GROUPBY_DESCRIPTION, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.EMAIL_ERROR_DESCRIPTION_LIST_COUNT)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.EMAIL_ERROR_DESCRIPTION_LIST_COUNT, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.EMAIL_ERROR_DESCRIPTION_CHAR_COUNT)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.EMAIL_ERROR_DESCRIPTION_CHAR_COUNT, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.IS_NTUSERGROUP_CACHE_ENABLED)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.IS_NTUSERGROUP_CACHE_ENABLED, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.ADMIN_USERS_EMAIL)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.ADMIN_USERS_EMAIL, nameValue.PropValue);
                }
                // This key is writable here even though GetSystemGlobalProperties does not read it
                // back.
                if (nameValue.PropKey == GlobalProperties.ADMIN_NOTIFICATION_CHANNELS)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.ADMIN_NOTIFICATION_CHANNELS, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.IS_ALERT_ON_MONITOR_ERROR)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.IS_ALERT_ON_MONITOR_ERROR, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.BAM_TIME_ZONE_ID)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.BAM_TIME_ZONE_ID, nameValue.PropValue);
                }
                if (nameValue.PropKey == GlobalProperties.AUTOCORRECT_RESET_INTERVAL)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.AUTOCORRECT_RESET_INTERVAL, nameValue.PropValue);
                }
                // The tool directory is stored through its own update method before any follow-up
                // work runs.
                if (nameValue.PropKey == GlobalProperties.BHM_TOOL_DIRECTORY)
                {
                    B360Database.AdminDb.UpdateMBVToolDirectory(nameValue.PropValue);
                    // Empty and null values were already rejected above, so this test only skips
                    // values made up of whitespace. Any other value is stored and then also
                    // triggers ManageBHMProfiles.
                    if (!string.IsNullOrWhiteSpace(nameValue.PropValue) )
                    {
                        // Runs after the new directory has been stored, so ManageBHMProfiles runs
                        // with the updated value already saved. If it throws, the directory stays
                        // changed and any later pairs are not processed.
                        ManageBHMProfiles();
                    }
                }
                if (nameValue.PropKey == GlobalProperties.RENRETRO_HOSTED_URL)
                {
                    B360Database.AdminDb.UpdateGlobalPropertyValue(GlobalProperties.RENRETRO_HOSTED_URL, nameValue.PropValue);
                }

            }

            // Reached only when every pair passed. Failures surface as exceptions, never as a
            // response with success set to false.
            return new ManageGlobalPropertiesResponse { success = true };
        }
    }
}
