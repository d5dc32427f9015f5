/*
 * Builds the HTML block for a Message Box Viewer alarm email from the latest stored report for an
 * environment. ConstructMBVReportHtml loads that report and the alarm's threshold for the
 * environment, and returns an empty string if either is missing. Otherwise it wraps the issues
 * section built by ConstructMBVIssuesHtml in an outer borderless table. It also reports, through
 * an out flag, whether the error or warning counts go over the threshold limits.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Constants;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using System;
using System.Text;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create
{
    class MBVEmailReport
    {
        /// <summary>
        /// Sets isCritical to false before any lookup, so every early empty return leaves the flag
        /// false. For example, 3 errors against a maxCriticalErrors of 2 sets the flag, while 2
        /// errors against 2 does not.
        /// </summary>
        internal static string ConstructMBVReportHtml(BizTalkEnvironmentSetting environment, Alarm alarm, out bool isCritical)
        {
            isCritical = false;
            MBVReport report = DatabaseHelper.GetMBVLastReport(environment);

            // Placeholder {0} takes the outer table style and {1} takes the issues section.
            string html = "<table style='{0}'>{1}</table><br/>";

            if (report == null)
            {
                return string.Empty;
            }

            // The threshold is read only after a report is found. Without a threshold, the email
            // gets no section at all, even when the report lists issues.
            MBVThreshold threshold = DatabaseHelper.GetMBVThresholdInEnvironmentForAlarm(alarm.AlarmId, environment.id);

            if (threshold == null)
            {
                return string.Empty;
            }

            string section1Block = ConstructMBVIssuesHtml(report);
            html = string.Format(html,
                                        "border-width:0px; border-spacing:2px; border-style:solid; border-color:gray; border-collapse:collapse;",
                                        section1Block);

            // The two checks are independent and either one alone sets the flag. A null list
            // counts as no issues.
            if (report.errors != null && report.errors.Count > threshold.maxCriticalErrors)
            {
                isCritical = true;
            }

            if (report.warnings != null && report.warnings.Count > threshold.maxNonCriticalErrors)
            {
                isCritical = true;
            }

            return html;
        }

        /// <summary>
        /// Writes up to five error rows and then up to five warning rows, each with an icon and
        /// "caption (value)". It adds one more warning row when the report was created over a day
        /// ago.
        /// </summary>
        private static string ConstructMBVIssuesHtml(MBVReport report)
        {
            string iconErrorHTML = HtmlEmailHelper.ConstructErrorBox();
            string iconWarningHTML = HtmlEmailHelper.ConstructWarningBox();
            string sectionHeading = string.Format("Message Box Viewer Issues (max 5 records shown)");

            if (report == null)
            {
                return string.Empty;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("<table style='border-width:1px; border-spacing:2px; border-style:solid; border-color:gray; border-collapse:collapse;'>");

            // The null test is in the loop condition, so a null list yields no rows instead of
            // throwing.
            for (int i = 0; report.errors != null && i < report.errors.Count; i++)
            {
                MBVError error = report.errors[i];

                string errors = "<tr><td style='{0}'>{1}</td><td style='{0}'>{2} ({3})</td></tr>";

                errors = string.Format(errors, "text-align:left; color:#FFF; border-width:1px; border-style:solid; border-color:gray; padding:5px;", iconErrorHTML, error.caption, error.value);
                sb.AppendLine(errors);

                // Stopping after index 4 caps the list at five rows to match the heading. With 8
                // errors, only indices 0 to 4 are written.
                if (i == 4)
                {
                    break;
                }
            }

            for (int i = 0; report.warnings != null && i < report.warnings.Count; i++)
            {
                MBVWarning warning = report.warnings[i];

                string warnings = "<tr><td style='{0}'>{1}</td><td style='{0}'>{2} ({3})</td></tr>";

                warnings = string.Format(warnings, "text-align:left; color:#FFF; border-width:1px; border-style:solid; border-color:gray; padding:5px;", iconWarningHTML, warning.caption, warning.value);
                sb.AppendLine(warnings);

                if (i == 4)
                {
                    break;
                }
            }

            // The cutoff is one day before UtcNow. A report created 30 hours earlier gets the
            // extra row; one created 20 hours earlier does not.
            if (Helper.ConvertToDateTime(report.createdDateTime) < DateTime.UtcNow.AddDays(-1))
            {
                string reportOldHTML = string.Format("<tr><td style='{0}'>{1}</td><td style='{0}'>Status is produced by report greater than 1 day old. Created on: {2}.</td></tr>", "text-align:left; color:#FFF; border-width:1px; border-style:solid; border-color:gray; padding:5px;", iconWarningHTML, Helper.ConvertToDateTime(report.createdDateTime));
                sb.AppendLine(reportOldHTML);
            }

            sb.AppendLine("</table>");

            // The table style is written into the opening table tag, so the built text is used as it is.
            string sectionBlock = sb.ToString();

            // HtmlEmailHelper combines the heading and the table into the section that
            // ConstructMBVReportHtml places inside its outer table.
            return HtmlEmailHelper.ConstructHtmlSection(sectionHeading, sectionBlock, true);
        }
    }
}
