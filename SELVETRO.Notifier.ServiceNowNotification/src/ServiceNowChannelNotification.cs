/*
 * Builds and posts a ServiceNow incident for one alarm run. SendNotification merges the global and
 * alarm channel sections into one list and turns it into ServiceNowSettings through GetSettings.
 * It stops early when that is configured and nothing is Critical or Warning; otherwise it formats
 * the consolidated notification text into an incident JSON body and posts it with Basic
 * authentication. Every failure, whether in reading JSON, reaching the instance or a refused
 * request, is logged and reported as false instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications;
using SELVETRO.Notifier.Common;
using SELVETRO.Notifier.Common.Extensions;

namespace SELVETRO.Notifier.ServiceNowNotification
{
    /// <summary>
    /// Notification channel that opens a ServiceNow incident for an alarm, through the instance's
    /// REST table API. The instance and its account come from the global properties, the
    /// incident's fields from the alarm properties; both are lists of channel sections.
    /// </summary>
    public class ServiceNowChannelNotification : IChannelNotification<ServiceNowSettings>, IChannelNotification
    {
        private const string ServiceNowSection = "serviceNowSettings";
        private const string IncidentSection = "incidentSettings";
        /// <summary>
        /// Appended after trailing slashes are trimmed from ServiceNowUrl, so a URL configured with
        /// or without a final '/' gives the same endpoint.
        /// </summary>
        private const string IncidentTable = "/api/now/table/incident";

        public string GetGlobalPropertiesSchema()
        {
            return Helper.GetResourceFileContent("GlobalProperties.json");
        }

        public string GetAlarmPropertiesSchema()
        {
            return Helper.GetResourceFileContent("AlarmProperties.json");
        }

        /// <summary>
        /// Posts one incident holding the consolidated text of all notifications. Returns false when
        /// the settings cannot be read, the instance cannot be reached or it refuses the incident.
        /// </summary>
        public bool SendNotification(BizTalkEnvironment environment, Alarm alarm, string globalProperties, Dictionary<MonitorGroupTypeName, MonitorGroupData> notifications)
        {
            try
            {
                // Global sections come first and alarm sections after them; GetSettings applies
                // sections in list order, so an alarm setting overrides a global one of the same
                // name. A JSON null for the global properties yields an empty list.
                List<CustomNotificationChannel> channelSettings = JsonConvert.DeserializeObject<List<CustomNotificationChannel>>(globalProperties) ?? new List<CustomNotificationChannel>();
                if (!string.IsNullOrWhiteSpace(alarm.AlarmProperties))
                {
                    channelSettings.AddRange(JsonConvert.DeserializeObject<List<CustomNotificationChannel>>(alarm.AlarmProperties));
                }
                ServiceNowSettings settings = GetSettings(channelSettings);

                // Only Critical and Warning count as something to report; a run whose groups are
                // all Healthy or Unknown is skipped.
                if (settings.NotifyOnlyOnErrorsAndWarnings && !notifications.Values.SelectMany(data => data.monitorGroups)
                        .Any(group => group.monitorStatus == MonitorStatus.Critical || group.monitorStatus == MonitorStatus.Warning))
                {
                    LoggingHelper.Info(string.Format("ServiceNow: alarm {0} has no errors or warnings, no incident is created", alarm.Name));
                    // Returns true because skipping is the configured outcome, not a failure.
                    return true;
                }

                string subject = string.Format("RenreTro Monitoring Alert - {0} - {1}", environment.Name, alarm.Name);
                string message = new BT360Helper(notifications, environment, alarm).GetNotificationMessage();
                JObject incident = new JObject
                {
                    ["short_description"] = subject,
                    ["description"] = string.IsNullOrEmpty(settings.Description) ? message : settings.Description + "\n\n" + message
                };
                // Fields left empty in the alarm properties take the instance's defaults.
                AddField(incident, "impact", settings.Impact);
                AddField(incident, "urgency", settings.Urgency);
                AddField(incident, "assignment_group", settings.AssignmentGroup);
                AddField(incident, "category", settings.Category);
                AddField(incident, "subcategory", settings.Subcategory);
                AddField(incident, "cmdb_ci", settings.ConfigurationItem);
                AddField(incident, "comments", settings.AdditionalComments);

                // The handler is built from the same merged section list, and an HttpClient
                // created this way disposes it together with the client.
                using (HttpClient client = new HttpClient(channelSettings.GetHttpHandler()))
                {
                    // The Basic credentials are 'UserName:Password' encoded as UTF-8 and then
                    // Base64; a null name or password becomes empty through concatenation.
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(settings.UserName + ":" + settings.Password)));
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // .Result blocks until the POST completes; a network failure surfaces as an
                    // AggregateException and ends in the catch below, which returns false.
                    HttpResponseMessage response = client.PostAsync(settings.ServiceNowUrl.TrimEnd('/') + IncidentTable, new StringContent(incident.ToString(), Encoding.UTF8, "application/json")).Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        // The response body is logged with the status code so the instance's
                        // reason for the refusal is kept.
                        LoggingHelper.Error(string.Format("ServiceNow refused the incident for alarm {0}: {1} {2}", alarm.Name, (int)response.StatusCode, response.Content.ReadAsStringAsync().Result));
                    }
                    return response.IsSuccessStatusCode;
                }
            }
            catch (Exception ex)
            {
                // The null-conditional keeps this log line from throwing when alarm itself is
                // null.
                LoggingHelper.Error(string.Format("ServiceNow incident for alarm {0} was not sent: {1}", alarm?.Name, ex));
                return false;
            }
        }

        /// <summary>
        /// Each setting of the ServiceNow and incident sections fills the ServiceNowSettings
        /// property of the same name; the notificationSettings section sets the errors-only flag.
        /// </summary>
        public ServiceNowSettings GetSettings(List<CustomNotificationChannel> channelSettings)
        {
            ServiceNowSettings settings = new ServiceNowSettings();
            foreach (CustomNotificationChannel section in channelSettings.Where(section => section.Name.CaseInsensitiveEquals(ServiceNowSection) || section.Name.CaseInsensitiveEquals(IncidentSection)))
            {
                foreach (CustomNotificationChannelSettings setting in section.Data ?? new List<CustomNotificationChannelSettings>())
                {
                    // The match ignores case, so a setting named 'username' fills UserName. Names
                    // without a matching property, and properties that are not strings, are
                    // skipped, which is why the boolean flag comes from ApplyCommonSettings.
                    PropertyInfo property = typeof(ServiceNowSettings).GetProperty(setting.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (property != null && property.PropertyType == typeof(string))
                    {
                        // A later setting with the same name overwrites an earlier one.
                        property.SetValue(settings, setting.Value);
                    }
                }
            }
            settings.ApplyCommonSettings(channelSettings);
            return settings;
        }

        private static void AddField(JObject incident, string field, string value)
        {
            // Whitespace-only values are treated as empty too, so the key is left out of the body
            // rather than sent blank.
            if (!string.IsNullOrWhiteSpace(value))
            {
                incident[field] = value;
            }
        }
    }
}
