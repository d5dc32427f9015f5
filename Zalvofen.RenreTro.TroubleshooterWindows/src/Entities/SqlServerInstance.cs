using System.Collections.Generic;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    /// <summary>
    /// Holds a SQL Server instance name and the machine it runs on.
    /// </summary>
    public class SqlServerInstance
    {
        /// <summary>
        /// Holds the server instance name
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Holds the physical server name where sql server instance is installed
        /// </summary>
        public string physicalServerName { get; set; }
    }

    /// <summary>
    /// List of SQL Server instances; duplicates are allowed.
    /// </summary>
    public class SqlServerInstances : List<SqlServerInstance>
    {
    }
}
