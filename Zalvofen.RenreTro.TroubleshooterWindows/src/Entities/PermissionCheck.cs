using System.Collections.Generic;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    /// <summary>
    /// Represent individual permission analysis on any BizTalk remote server
    /// </summary>
    public class ServerCheck
    {
        /// <summary>
        /// Holds the name of the server
        /// </summary>
        public string serverName { get; set; }

        /// <summary>
        /// Holds the status whether the server is SQL server or not
        /// </summary>
        public bool isSqlServer { get; set; }

        /// <summary>
        /// Holds the MSDTC permission check result
        /// </summary>
        public CheckPermissionDetails msdtc { get; set; }

        /// <summary>
        /// Result of the RPC check on this server; null until the check fills it in.
        /// </summary>
        public CheckPermissionDetails rpc { get; set; }

        /// <summary>
        /// Result of the WMI check on this server.
        /// </summary>
        public CheckPermissionDetails wmi { get; set; }

        /// <summary>
        /// Result of the check on port 135.
        /// </summary>
        public CheckPermissionDetails port135 { get; set; }

        /// <summary>
        /// Result of the check on port 1433; null until set.
        /// </summary>
        public CheckPermissionDetails port1433 { get; set; }
    }

    /// <summary>
    /// Represents the collection of permission analysis
    /// </summary>
    public class ServerChecks : List<ServerCheck>
    {
    }


    /// <summary>
    /// Holds the outcome of one check and any exception text it raised.
    /// </summary>
    public class CheckPermissionDetails
    {
        /// <summary>
        /// Exception message from the check; null when none was recorded.
        /// </summary>
        public string exception { get; set; }

        /// <summary>
        /// False by default, so a check that never ran reads the same as one that was denied.
        /// </summary>
        public bool hasAccess { get; set; }
    }
}
