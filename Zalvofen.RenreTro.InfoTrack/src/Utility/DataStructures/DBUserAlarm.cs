/*
 * Holds one user alarm's id, name, description, email addresses and email priority, all as strings
 * with internal accessors.
 */
namespace Zalvofen.RenreTro.InfoTrack.Utility.DataStructures
{
    internal class DBUserAlarm
    {
        internal string alarmId { get; set; }
        internal string name { get; set; }
        internal string description { get; set; }
        internal string emails { get; set; }
        internal string EmailPriority { get; set; }
    }
}
