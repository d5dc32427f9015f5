/*
 * Records an exception tied to a server and a user, with its message, stack trace and timestamp;
 * it does not derive from Exception, so it cannot be thrown.
 */
using System;

namespace Zalvofen.RenreTro.InfoTrack.Utility.DataStructures
{
    internal class RenreTroEventLogException
    {
        public Guid ServerId { get; set; }
        public string ServerName { get; set; }
        public string Username { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public DateTime TimeStamp { get; set; }

        public RenreTroEventLogException()
        {
            
        }
    }
}
