/*
 * Holds one event log entry tied to a server and an environment by Guid, with its text fields, a
 * timestamp and an unsigned record number. It has no behaviour beyond settable properties and an
 * empty constructor.
 */
using System;

namespace Zalvofen.RenreTro.InfoTrack.DataStructure
{
    internal class EventLogData
    {
        public Guid ServerId { get; set; }
        public Guid EnvironmentId { get; set; }
        public string EventLog { get; set; }
        public string Type { get; set; }
        public DateTime TimeStamp { get; set; }
        public string Source { get; set; }
        public string Category { get; set; }
        public string EventId { get; set; }
        public string User { get; set; }
        public string Computer { get; set; }
        public string PhysicalServer { get; set; }
        public string Message { get; set; }
        public uint RecordNumber { get; set; }

        public EventLogData()
        {
            
        }
    }
}
