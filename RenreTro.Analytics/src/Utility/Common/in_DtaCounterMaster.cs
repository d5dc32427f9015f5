/*
 * Describes one counter by its category, instance type, instance id, counter name and friendly
 * display name.
 */
namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    internal class in_DtaCounterMaster
    {
        internal string CategoryName { get; set; }
        internal string InstanceType { get; set; }
        internal string InstanceId { get; set; }
        internal string CounterName { get; set; }
        internal string CounterFriendlyName { get; set; }
    }
}
