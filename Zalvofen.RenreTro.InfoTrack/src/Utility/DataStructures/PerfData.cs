/*
 * Defines three property holders for performance counter data: a counter definition keyed by
 * counter and instance Guids, one sampled value from a named server at a timestamp, and a server
 * record. Server is the only one whose constructor sets its fields; the other two start with
 * default values.
 */
using System;

namespace Zalvofen.RenreTro.InfoTrack.Utility.DataStructures
{
    internal class PerfCounter
    {
        public Guid CounterId { get; set; }
        public Guid InstanceId { get; set; }
        public string CategoryName { get; set; }
        public string CounterName { get; set; }
        public string InstanceName { get; set; }
    }

    internal class PerfData
    {
        public Guid CounterId { get; set; }
        public Guid ServerId { get; set; }
        public Guid InstanceId { get; set; }
        public string ServerName { get; set; }
        public float NextValue { get; set; }
        public DateTime TimeStamp { get; set; }

        public PerfData()
        {
            
        }
    }

    internal class Server
    {
        public Guid ServerId { get; set; }
        public string ServerName { get; set; }
        public string ServerType { get; set; }

        /// <summary>
        /// Copies the three arguments unchanged, with no check for null names or an empty Guid.
        /// </summary>
        public Server(Guid serverId, string serverName, string serverType)
        {
            ServerId = serverId;
            ServerName = serverName;
            ServerType = serverType;
        }
    }
}
