/*
 * Holds one alarm's settings as plain properties with no logic of its own: email and SMS
 * recipients, switches for each alert channel, timing and error-count limits, and an email
 * template id. The members are internal, so only code in the same assembly can read or set them.
 */
using System;
using System.Collections.Generic;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common
{
    public class Alarm
    {
        internal string Name { get; set; }
        internal string AlarmId { get; set; }
        /// <summary>
        /// Both recipient lists start as null because nothing here creates them, so callers must
        /// assign or check them before adding or iterating.
        /// </summary>
        internal List<String> Emails { get; set; }

        internal List<String> SMSNumbers { get; set; }

        internal bool IsTestMode { get; set; }

        internal bool IsRegularAlarmTiming { get; set; }

        internal bool IsAlertASAP { get; set; }

        /// <summary>
        /// Unset integer limits stay 0.
        /// </summary>
        internal int AlertASAPWaitDurationInMinutes { get; set; }

        internal bool IsContinuousErrorRestricted { get; set; }

        internal int ContinuousErrorMaxCount { get; set; }

        internal bool IsAlertOnCorrection { get; set; }

        internal bool IsAlertHPOMEnabled { get; set; }

        internal bool IsAlertRestEndpointEnabled { get; set; }

        internal bool IsAlertEventVwrEnabled { get; set; }
        internal string EventId { get; set; }
        internal bool IsAlertDisabled { get; set; }

        internal string Description { get; set; }

        internal bool IsThresholdRestricted { get; set; }
        internal bool IsAlertProcessMonitoring { get; set; }
        internal bool IsAlertProcessMonitoringOnSuccess { get; set; }

        internal int EmailTemplateId { get; set; }

        internal bool IsHighImportanceEmail { get; set; }
        internal int AlertResetDurationInMinutes { get; set; }
        /// <summary>
        /// Stays DateTime.MinValue until assigned.
        /// </summary>
        internal DateTime AlertASAPErrorDetectionTime { get; set; }
        internal bool IsGlobalAlarm { get; set; }       
        
    }
}
