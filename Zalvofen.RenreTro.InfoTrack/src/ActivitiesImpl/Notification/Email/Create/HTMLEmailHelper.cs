/*
 * Builds HTML fragments for notification emails with inline CSS styles, and loads the email
 * template. A section is one table row that puts a header span above its content; the header is
 * red for errors and black otherwise. The no-data section puts a warning box and the body text
 * side by side in a one-row bordered table, then wraps that table in an error-styled section. The
 * template loader reads the template file and swaps its @@ placeholders for values from the email
 * format, the current date and the alarm. Callers must place the section rows inside their own
 * table.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using System;
using System.IO;
using System.Text;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create
{
    /// <summary>
    /// The error, warning and good styles set text colour equal to background colour, so their
    /// one-letter text shows as a solid coloured square.
    /// </summary>
    class HtmlEmailHelper
    {

        internal const string errorStyle = "margin: 1px; float: left;color: Red; background: Red; font-size:xx-small; padding: 1px;";
        internal const string warningStyle = "margin: 1px; float: left;color: Orange; background: Orange; font-size:xx-small; padding: 1px;";
        internal const string goodStyle = "margin: 1px; float: left;color: #9ae029; background: #9ae029; font-size:xx-small; padding: 1px;";
        internal const string headerStyleNormal = "margin: 8px 0px 0px 0px; float: left;color: Black; background: #56d7f9; font-size:medium; padding: 4px;";
        internal const string headerStyleError = "margin: 8px 0px 0px 0px; float: left;color: Red; background: #56d7f9; font-size:medium; padding: 4px;";
        internal const string tableStyle = "border-width:1px; border-spacing:2px; border-style:solid; border-color:gray; border-collapse:collapse;";
        internal const string tableStyleNoBorder = "border-width:0px; border-spacing:2px; border-style:solid; border-color:gray; border-collapse:collapse;";
        internal const string thStyle = "text-align:left; color:#FFF; border-width:1px; border-style:solid; border-color:gray; padding:5px;";
        internal const string tdStyle = "text-align:left; color:#FFF; border-width:1px; border-style:solid; border-color:gray; padding:5px;";
        internal const string tdStyleBlack = "text-align:left; color:Black; border-width:1px; border-style:solid; border-color:gray; padding:5px;";

        internal static string ConstructNoDataSection(string header, string body)
        {
            string warningBox = ConstructWarningBox();

            StringBuilder table = new StringBuilder();
            // The '{0}' is left unfilled here and replaced with tableStyle by the second
            // string.Format below. Because body ends up inside that format string, any '{' or '}'
            // in body is doubled first so that pass turns it back into literal text.
            table.AppendLine("<table style='{0}'>");
            // Both cells use tdStyle, which has white text, so the body is readable only on a dark
            // background.
            string errorRow = string.Format("<tr><td style='{0}'>{1}</td><td style='{0}'>{2}</td></tr>", tdStyle, warningBox, body.Replace("{", "{{").Replace("}", "}}"));
            table.AppendLine(errorRow);
            table.AppendLine("</table>");

            // The result is the whole table with its border style filled in. For example, header
            // "Sales" and body "none" give a red "Sales" header above an orange square next to
            // "none".
            string content = string.Format(table.ToString(), tableStyle);
            // Passing true always gives no-data sections the red header style.
            return ConstructHtmlSection(header, content, true);

        }

        internal static string ConstructHtmlHeaderNormal(string headerText)
        {
            return string.Format(" <span style='{0}'>{1}</span>", headerStyleNormal, headerText);
        }
        internal static string ConstructHtmlHeaderError(string headerText)
        {
            return string.Format(" <span style='{0}'>{1}</span>", headerStyleError, headerText);
        }

        /// <summary>
        /// The header and content are inserted as given, with no encoding, so either may hold
        /// markup. The result is a single tr element that needs an enclosing table.
        /// </summary>
        internal static string ConstructHtmlSection(string headerText, string content, bool isError)
        {
            string errorOrNormalHeader = isError ? ConstructHtmlHeaderError(headerText) : ConstructHtmlHeaderNormal(headerText);

            return string.Format("<tr><td style='text-align: left; color: #FFF;'>{0}<br /><br/>{1}</td></tr>", errorOrNormalHeader, content);
        }

        /// <summary>
        /// The three box methods differ only in style; "a" exists just to give the span some width.
        /// </summary>
        internal static string ConstructErrorBox()
        {
            return string.Format(" <span style='{0}'>{1}</span>", errorStyle,"a");
        }

        internal static string ConstructWarningBox()
        {
            return string.Format(" <span style='{0}'>{1}</span>", warningStyle, "a");
        }

        internal static string ConstructGoodBox()
        {
            return string.Format(" <span style='{0}'>{1}</span>", goodStyle, "a");
        }


        internal static string GetNotificationHtmlTemplate(EmailFormat format, Alarm alarm)
        {
            // The template path comes from InfoTrackHelper and the whole file is read on every
            // call. A missing file throws here.
            string notificationHtml = File.ReadAllText(InfoTrackHelper.GetEmailNotificationTemplateFile());
                
            // ToLongDateString keeps only the date, formatted in the configured regional setting,
            // and drops the time.
            notificationHtml = notificationHtml.Replace("@@TimeStamp", Helper.GetSystemDateTimeByRegionalSetting(Helper.GetConfiguredSystemRegionalSetting()).ToLongDateString());
                

            // Each Replace is case-sensitive and replaces every occurrence. Placeholders left
            // absent from the template are ignored.
            notificationHtml = notificationHtml.Replace("@@LogoText", format.logoText);
            notificationHtml = notificationHtml.Replace("@@logoBackground", format.logoBackgroundColor);
            notificationHtml = notificationHtml.Replace("@@logoForeground", format.logoFontColor);
            notificationHtml = notificationHtml.Replace("@@bodyBackground", format.bodyBackgroundColor);
            notificationHtml = notificationHtml.Replace("@@footerLine1", format.footerLine1);
            notificationHtml = notificationHtml.Replace("@@footerLine2", format.footerLine2);
            notificationHtml = notificationHtml.Replace("@@footerBackground", format.footerBackgroundColor);
            notificationHtml = notificationHtml.Replace("@@footerFontColor", format.footerFontColor);
            // The alarm flags are inserted as their bool strings, True or False.
            notificationHtml = notificationHtml.Replace("@@alarmDetails", string.Format("Alarm Name:{0}. Test Mode:{1}. Send on Error: {2}. Regular timing:{3}", alarm.Name, alarm.IsTestMode, alarm.IsAlertASAP, alarm.IsRegularAlarmTiming));

            return notificationHtml;
        }
    }
}
