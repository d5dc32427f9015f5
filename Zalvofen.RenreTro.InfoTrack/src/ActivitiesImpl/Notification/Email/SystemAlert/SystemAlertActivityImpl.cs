using System;
using System.Globalization;
using System.Linq;
using System.Net;
using MailBee.SmtpMail;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Constants = Zalvofen.RenreTro.InfoTrack.Utility.Common.Constants;
using FolderStructure = Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common.FolderStructure;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.SystemAlert
{
    /// <summary>
    /// On the SYSTEM_ALERT_SCHEDULE (daily, weekly
    /// or monthly at scheduleTime; nextRunTime kept in the setting as 031's reporting job keeps its schedules), the
    /// triggers of SYSTEM_ALERT_TRIGGER are evaluated. For LicenseExpirationTrigger, each environment licence that
    /// has expired or expires before the next run is mailed to the admin users (ADMIN_USERS_EMAIL, through the
    /// pickup folder that SendMail sends) and recorded in selvetro_alert_History_System.
    /// </summary>
    internal class SystemAlertActivityImpl : IActivityImpl
    {
        private const string className = "SystemAlertActivityImpl";
        private const string LicenseExpirationAlertType = "LicenseExpiration";

        public void Initialize()
        {
        }

        public void Execute()
        {
            try
            {
                SystemAlertSchedule schedule = B360Database.AdminDb.GetSystemAlertSchedule();
                if (schedule == null || !schedule.isScheduleEnabled)
                {
                    LogInfo("Execute", "The system alert schedule is not set or not enabled.");
                    return;
                }

                DateTime now = Helper.GetSystemDateTimeByRegionalSetting(Helper.GetConfiguredSystemRegionalSetting());
                DateTime nextRun = GetNextRunTime(schedule, now);
                // A stored run time that has come is due; any other stored value is kept in step with the schedule,
                // so a changed schedule takes effect from its next occurrence.
                if (schedule.nextRunTime > 0 && ToScheduleTime(now) >= schedule.nextRunTime)
                {
                    LogInfo("Execute", string.Format("System alerts due ({0}); next run {1}.", schedule.nextRunTime, ToScheduleTime(nextRun)));
                    SendAlerts(nextRun - now);
                }
                else if (schedule.nextRunTime == ToScheduleTime(nextRun))
                {
                    return;
                }
                schedule.nextRunTime = ToScheduleTime(nextRun);
                B360Database.AdminDb.UpdateSystemSchedule(schedule);
            }
            catch (Exception ex)
            {
                Logger.Fatal(InfotrackServiceType.SystemAlertActivity, string.Format("{0}:Execute. {1}", className, ex), EventId.SYSTEM_ALERT_EXCEPTION, true);
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The first occurrence of the schedule after the given time; scheduleTime is HHmmss, weeklyScheduleDay a
        /// three-letter day and monthlyScheduleDate a day of the month (the last day in shorter months).
        /// </summary>
        internal static DateTime GetNextRunTime(SystemAlertSchedule schedule, DateTime after)
        {
            TimeSpan time = DateTime.ParseExact(schedule.scheduleTime, "HHmmss", CultureInfo.InvariantCulture).TimeOfDay;
            for (int step = 0; step <= 31; step++)
            {
                DateTime candidate;
                switch ((SchedulerType)schedule.scheduleType)
                {
                    case SchedulerType.Daily:
                        candidate = after.Date.AddDays(step) + time;
                        break;
                    case SchedulerType.Weekly:
                        candidate = after.Date.AddDays(step) + time;
                        if (!string.Equals(candidate.DayOfWeek.ToString().Substring(0, 3), schedule.weeklyScheduleDay, StringComparison.OrdinalIgnoreCase))
                            continue;
                        break;
                    case SchedulerType.Monthly:
                        DateTime month = new DateTime(after.Year, after.Month, 1).AddMonths(step);
                        candidate = month.AddDays(Math.Min(schedule.monthlyScheduleDate, DateTime.DaysInMonth(month.Year, month.Month)) - 1) + time;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("scheduleType");
                }
                if (candidate > after)
                    return candidate;
            }
            throw new ArgumentException("The system alert schedule has no next run time.");
        }

        private static long ToScheduleTime(DateTime dateTime)
        {
            return long.Parse(dateTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
        }

        private static void SendAlerts(TimeSpan untilNextRun)
        {
            SystemAlertTriggerCollection triggers = B360Database.AdminDb.GetSystemAlertTrigger();
            if (triggers == null || !triggers.Any(trigger => trigger.triggerKey == SystemAlertTriggerKeys.LicenseExpirationTrigger))
            {
                LogInfo("SendAlerts", "The licence expiration trigger is not set; nothing to check.");
                return;
            }
            string adminEmails = B360Database.AdminDb.GetAdminUsersEmail().Trim();
            SMTPSetting smtpSetting = SettingsHelper.SmtpSetting;
            string from = smtpSetting == null ? string.Empty : smtpSetting.adminEmailAddress;
            if (string.IsNullOrEmpty(adminEmails) || string.IsNullOrEmpty(from))
            {
                Logger.Warn(InfotrackServiceType.SystemAlertActivity, string.Format("{0}:SendAlerts. The admin users email or the SMTP admin address is not set, so no system alert can be sent.", className));
                return;
            }

            DateTime horizon = DateTime.UtcNow + untilNextRun;
            foreach (LicenseActivation licence in B360Database.EnvironmentDb.GetLicenseActivations())
            {
                DateTime expiry;
                // A licence without a renewal date is stored with the base date (year 1): it does not expire.
                if (!DateTime.TryParse(licence.ExpiryDate, CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out expiry) || expiry.Year <= 1 || expiry > horizon)
                    continue;

                string subject = string.Format("SYSTEM alert. The licence of environment {0} {1} on {2:yyyy-MM-dd HH:mm} UTC", licence.EnvironmentName, expiry <= DateTime.UtcNow ? "expired" : "expires", expiry);
                string body = string.Format("<html><body><p>{0}.</p><p>Order number: {1}. Licence code: {2}.</p></body></html>",
                    WebUtility.HtmlEncode(subject), WebUtility.HtmlEncode(licence.OrderNumber), WebUtility.HtmlEncode(licence.LicenseCode));
                SubmitMail(from, adminEmails, subject, body);
                DatabaseHelper.InsertSystemAlertHistory(licence.EnvironmentId, LicenseExpirationAlertType, adminEmails, subject, body);
                LogInfo("SendAlerts", subject);
            }
        }

        /// <summary>
        /// Writes the mail into the pickup folder as CreateMail does; SendMail sends it. The sender is the SMTP
        /// setting's admin address.
        /// </summary>
        private static void SubmitMail(string from, string recipients, string subject, string htmlBody)
        {
            Smtp.LicenseKey = Constants.MAILBEE_LICENSE_KEY;
            Smtp smtp = new Smtp();
            smtp.Message.From.Email = from;
            smtp.Message.To.Add(recipients);
            smtp.Message.Subject = subject;
            smtp.Message.BodyHtmlText = htmlBody;
            smtp.SubmitToPickupFolder(FolderStructure.GetEmailPickupFolderPath(), string.Format("{0}.eml", Guid.NewGuid()), from, recipients, false);
        }

        private static void LogInfo(string methodName, string message)
        {
            Logger.Info(InfotrackServiceType.SystemAlertActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }
    }
}
