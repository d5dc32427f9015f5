/*
 * Holds the SQL Server instance name and database name that together locate one tracking database.
 */
using Zalvofen.RenreTro.Analytics.Utility.Database;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    internal class TrackingDb
    {
        public string SqlInstanceName { get; set; }
        public string DatabaseName { get; set; }
    }
}
