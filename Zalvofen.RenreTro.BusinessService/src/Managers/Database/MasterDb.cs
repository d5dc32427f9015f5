/*
 * Reads the most recent restored backup set from the bts_LogShippingHistory table in an instance's
 * Master database and maps its rows into a RestoreHistoryRecords collection. The two internal
 * entry points choose full or log backups and share one private method. That method picks the
 * query, runs it through DatabaseManager and converts each row. A missing or empty result yields
 * null rather than an empty collection.
 */
using System;
using zalvofen = Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.Common;
using log4net;
using System.Linq;
using System.Data;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    class MasterDb
    {
        internal RestoreHistoryRecords GetLastFullRestoreHistoryRecords(string sqlServerInstanceName)
        {
            return GetLastRestoreHistoryRecords(BackupType.Full, sqlServerInstanceName);
        }

        internal RestoreHistoryRecords GetLastLogRestoreHistoryRecords(string sqlServerInstanceName)
        {
            return GetLastRestoreHistoryRecords(BackupType.Log, sqlServerInstanceName);
        }

        private RestoreHistoryRecords GetLastRestoreHistoryRecords(BackupType type, string sqlServerInstanceName)
        {
            string queryToExecute;
            switch (type)
            {
                case BackupType.Full:
                    // Finds the highest BackupSetId among complete, restored 'db' rows with no
                    // MarkName, then returns the rows of that set that also have no MarkName, so
                    // marked rows are excluded from both the lookup and the result.
                    queryToExecute =
                        @"select * from [dbo].[bts_LogShippingHistory] WITH(NOLOCK) where MarkName is null and BackupSetId = ( SELECT Max(BackupSetId) FROM [dbo].[bts_LogShippingHistory] where MarkName is null and BackupType = 'db' and SetComplete=1 and Restored=1)";
                    break;
                case BackupType.Log:
                    // Same lookup for 'lg' rows but without any MarkName filter, so marked rows of
                    // the chosen set are returned as well.
                    queryToExecute =
                        @"select * from [dbo].[bts_LogShippingHistory] WITH(NOLOCK) where BackupSetId = (SELECT Max(BackupSetId) FROM [dbo].[bts_LogShippingHistory] where BackupType = 'lg' and SetComplete=1 and Restored=1)";
                    break;
                default:
                    // Only Full and Log are handled; any other BackupType value throws here before
                    // the database is queried.
                    throw new ArgumentOutOfRangeException("type");
            }
            var dbMgr = new DatabaseManager();

            DataTable executeResultSet = dbMgr.ExecuteSQLQuery(sqlServerInstanceName, "Master", queryToExecute);

            // A null table, null Rows or zero rows all fall through to return null, so callers
            // must test for null.
            if (executeResultSet != null && executeResultSet.Rows != null && executeResultSet.Rows.Count > 0)
            {
                var restoreHistoryRecords = new RestoreHistoryRecords();

                foreach (DataRow row in executeResultSet.Rows)
                {
                    // Convert.ToString turns a DBNull MarkName into an empty string, while a
                    // DBNull BackupSetId, SetComplete or Restored makes its conversion throw.
                    var restoreHistoryRecord = new RestoreHistoryRecord
                    {
                        databaseName = Convert.ToString(row["DatabaseName"]),
                        backupDateTime = zalvofen.Helper.ConvertToUTCDateTimeString(row["BackupDateTime"]),
                        backupFileLocation = Convert.ToString(row["BackupFileLocation"]),
                        backupFileName = Convert.ToString(row["BackupFileName"]),
                        backupSetId = Convert.ToInt32(row["BackupSetId"]),
                        backupType = Convert.ToString(row["BackupType"]),
                        markName = Convert.ToString(row["MarkName"]),
                        setComplete = Convert.ToBoolean(row["SetComplete"]),
                        restored = Convert.ToBoolean(row["Restored"])
                    };
                    restoreHistoryRecords.Add(restoreHistoryRecord);
                }

                return restoreHistoryRecords;
            }

            return null;
        }


    }
}
