/*
 * Describes an HTTP webhook call: the URL, auth header, method and content type as free strings,
 * and any extra headers as label-value pairs.
 */
using System.Collections.Generic;

namespace SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications
{
    public class WebHookSettings : ExternalNotificationSettings
    {
        /// <summary>
        /// CustomHeaders starts empty so headers can be added without a null check.
        /// </summary>
        public WebHookSettings()
        {
            CustomHeaders = new List<LabelValues>();
        }

        public string ApiUrl { get; set; }

        public string AuthHeader { get; set; }

        public string RequestMethod { get; set; }

        public string ContentType { get; set; }

        public List<LabelValues> CustomHeaders { get; set; }
    }
}
