/*
 * Wraps an inner exception in one whose message is prefixed with a server name.
 */
using System;

namespace Zalvofen.RenreTro.WCFService.REST
{
    internal class LogServerUnAvailableException : Exception
    {
        /// <summary>
        /// Server "a" with inner message "timeout" gives "a:timeout"; a null inner throws
        /// NullReferenceException.
        /// </summary>
        public LogServerUnAvailableException(string serverName, Exception inner) : base(serverName + ":" + inner.Message, inner) { }
    }
}
