/*
 * Records an exception's message, stack trace, timestamp and a reason string; it does not derive
 * from Exception, so it cannot be thrown.
 */
using System;

namespace Zalvofen.RenreTro.InfoTrack.Utility.DataStructures
{
    internal class RenreTroMailBeeException
    {
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public DateTime TimeStamp { get; set; }
        public string Reason { get; set; }

        public RenreTroMailBeeException()
        {
            
        }
    }
}
