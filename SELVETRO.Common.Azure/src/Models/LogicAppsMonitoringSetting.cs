/*
 * Plain settings record naming a subscription, logic app, metric and resource id.
 */
namespace SELVETRO.Common.Azure.Models
{
    public class LogicAppsMonitoringSetting
    {
        public string subscriptionName { get; set; }
        public string logicAppName { get; set; }
        public string metricName { get; set; }
        public string resourceId { get; set; }
    }
}
