/*
 * Holds what a ServiceNow channel needs: the instance URL and credentials, plus incident fields
 * such as description, impact, urgency, group, category, subcategory, configuration item and
 * comments. Impact and urgency are free strings, so no range is checked here.
 */
namespace SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications
{
    public class ServiceNowSettings : ExternalNotificationSettings
    {
        public string ServiceNowUrl { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Description { get; set; }
        public string Impact { get; set; }
        public string Urgency { get; set; }
        public string AssignmentGroup { get; set; }
        public string Category { get; set; }
        public string ConfigurationItem { get; set; }
        public string AdditionalComments { get; set; }
        public string Subcategory { get; set; }
    }
}
