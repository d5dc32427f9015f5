/*
 * Finds where an environment's BAM primary import database lives by reading the management
 * database, then runs reads against it. The constructor's lookup fills the server and database
 * names, and the presence check, the connection string and the archive lookup all rest on those
 * two values. Each EDI and AS2 status method passes a parameter struct to a stored procedure
 * through Execute, which binds one SQL parameter per struct field. ReadList or ReadItem then turn
 * the returned rows into entity objects by matching column names to property names.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Zalvofen.RenreTro.BusinessService.EDIMgmt;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    /// <summary>
    /// The BAM primary import database of an environment, as the management database's adm_OtherDatabases names it.
    /// </summary>
    internal partial class BAMPrimaryImportDb
    {
        /// <summary>
        /// Set only by the constructor. It stays null when the lookup returns no row, and is empty
        /// when the column holds DBNull, since Convert.ToString turns DBNull into an empty string.
        /// </summary>
        internal string BAMSqlInstanceName { get; private set; }
        internal string BAMDatabaseName { get; private set; }

        internal BAMPrimaryImportDb(BizTalkEnvironmentSetting setting)
        {
            // TOP 1 keeps a single row even if several entries carry that default name. NOLOCK
            // reads without waiting on locks held in the management database.
            var table = new DatabaseManager().ExecuteSQLQuery(setting.mgmtDbSqlInstanceName, setting.mgmtDbName,
                "SELECT TOP 1 ServerName, DatabaseName FROM adm_OtherDatabases WITH (NOLOCK) WHERE DefaultDatabaseName = 'BAMPrimaryImport'");
            // When the query yields no table or no row, both names stay null and
            // IsBamPrimaryImportDbPresent later reports false.
            if (table != null && table.Rows.Count > 0)
            {
                BAMSqlInstanceName = Convert.ToString(table.Rows[0]["ServerName"]);
                BAMDatabaseName = Convert.ToString(table.Rows[0]["DatabaseName"]);
            }
        }

        /// <summary>
        /// Null when the environment has no BAM primary import database.
        /// </summary>
        internal string BAMConnectionString
        {
            // Built anew on every read from the current names; no connection is opened here.
            get { return IsBamPrimaryImportDbPresent() ? new DatabaseManager().ConstructConnectionString(BAMSqlInstanceName, BAMDatabaseName) : null; }
        }

        internal bool IsBamPrimaryImportDbPresent()
        {
            // Both names are needed: a server name with an empty database name, for example,
            // counts as absent.
            return !string.IsNullOrEmpty(BAMSqlInstanceName) && !string.IsNullOrEmpty(BAMDatabaseName);
        }

        /// <summary>
        /// The BAM archive database recorded in bam_Metadata_Properties (scope 'Archive'), or null when none is set.
        /// </summary>
        internal EntityObjects.Database GetBAMArchiveDatabaseInfo()
        {
            var command = new SqlCommand("SELECT PropertyName, PropertyValue FROM dbo.bam_Metadata_Properties WHERE Scope = @scope");
            command.Parameters.AddWithValue("@scope", "Archive");
            var table = new DatabaseManager().ExecuteSQLQuery(BAMSqlInstanceName, BAMDatabaseName, command);
            string name = null;
            string sqlInstanceName = null;
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    // Each property sits on its own row, so the two names are gathered across
                    // rows. If the same property name appears on several rows, the last row read
                    // wins.
                    if (Convert.ToString(row["PropertyName"]) == "DatabaseName") name = Convert.ToString(row["PropertyValue"]);
                    if (Convert.ToString(row["PropertyName"]) == "ServerName") sqlInstanceName = Convert.ToString(row["PropertyValue"]);
                }
            }
            // Both values must be non-empty; one without the other yields null rather than a
            // half-filled Database.
            return string.IsNullOrEmpty(name) || string.IsNullOrEmpty(sqlInstanceName) ? null : BizTalkMgmtDb.CreateDatabase(name, sqlInstanceName, BizTalkDatabaseType.BAMArchiveDb);
        }

        #region EDI and AS2 status (stored procedures named after their parameter structs)

        internal EDIBatchStatusList GetBatchStatusRecords(bts_GetBatchStatusRecords_Params parameters)
        {
            // Each wrapper only names the procedure and the list and item types, so a new status
            // read needs just another such line plus its parameter struct.
            return ReadList<EDIBatchStatusList, EDIBatchStatusType>("bts_GetBatchStatusRecords", parameters);
        }

        internal EDIAS2StatusList GetAS2StatusRecords(bts_GetAS2StatusRecords_Params parameters)
        {
            return ReadList<EDIAS2StatusList, EDIAS2StatusType>("bts_GetAS2StatusRecords", parameters);
        }

        internal EDIInterchangeStatusList GetInterchangeStatusRecords(bts_GetInterchangeStatusRecords_Params parameters)
        {
            return ReadList<EDIInterchangeStatusList, EDIInterchangeStatusType>("bts_GetInterchangeStatusRecords", parameters);
        }

        internal EDITransactionSetDetailList GetTransactionSetStatusRecords(bts_GetTransactionSetStatusRecords_Params parameters)
        {
            return ReadList<EDITransactionSetDetailList, EDITransactionSetDetail>("bts_GetTransactionSetStatusRecords", parameters);
        }

        internal EDIInterchangeAggregateDetailList GetInterchangeAggregateDetails(bts_GetInterchangeAggregateDetails_Params parameters)
        {
            return ReadList<EDIInterchangeAggregateDetailList, EDIInterchangeAggregateDetail>("bts_GetInterchangeAggregateDetails", parameters);
        }

        internal EDITransactionSetAggregateDetailList GetTransactionSetAggregateDetails(bts_GetTransactionSetAggregateDetails_Params parameters)
        {
            return ReadList<EDITransactionSetAggregateDetailList, EDITransactionSetAggregateDetail>("bts_GetTransactionSetAggregateDetails", parameters);
        }

        internal EDIFunctionalAckStatusDetailsList GetFunctionalAckStatusDetails(GetFunctionalAckStatus_Params parameters)
        {
            return ReadList<EDIFunctionalAckStatusDetailsList, EDIInterchangeFunctionalAckDetail>("GetFunctionalAckStatus", parameters);
        }

        internal EDIInterchangeAckStatusDetail GetInterchangeAckDetails(bts_GetInterchangeAck_Params parameters)
        {
            // Unlike the list reads, only the first row is mapped. Further rows are ignored, and
            // no rows gives null.
            var rows = Execute("bts_GetInterchangeAck", parameters);
            return rows.Rows.Count == 0 ? null : ReadItem<EDIInterchangeAckStatusDetail>(rows.Rows[0]);
        }

        internal EDIInterchangeFunctionalAckList GetInterchangeFunctionalAckDetails(bts_GetFunctionalAck_Params parameters)
        {
            return ReadList<EDIInterchangeFunctionalAckList, EDIInterchangeFunctionalAckDetail>("bts_GetFunctionalAck", parameters);
        }

        /// <summary>
        /// Runs the procedure with one parameter per field of the parameter struct (@field; null as DBNull).
        /// </summary>
        private DataTable Execute(string procedure, object parameters)
        {
            var command = new SqlCommand(procedure) { CommandType = CommandType.StoredProcedure };
            // Parameter names come from the struct's instance field names, public or not, so
            // renaming a field changes which procedure parameter it feeds. SqlClient binds stored
            // procedure parameters by name, so field order does not matter.
            foreach (var field in parameters.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                // A null field becomes DBNull.Value because SqlClient treats a parameter whose
                // value is null as not supplied.
                command.Parameters.AddWithValue("@" + field.Name, field.GetValue(parameters) ?? DBNull.Value);
            }
            return Query(command);
        }

        private TList ReadList<TList, TItem>(string procedure, object parameters) where TList : System.Collections.Generic.List<TItem>, new() where TItem : new()
        {
            // An empty result gives an empty list, never null.
            var list = new TList();
            foreach (DataRow row in Execute(procedure, parameters).Rows)
            {
                list.Add(ReadItem<TItem>(row));
            }
            return list;
        }

        /// <summary>
        /// Fills each writable property from the column of the same name (case-insensitive), when there is one.
        /// </summary>
        private static TItem ReadItem<TItem>(DataRow row) where TItem : new()
        {
            var item = new TItem();
            // Only properties with a setter are filled. A property with no matching column, or
            // whose column is DBNull, keeps the value the parameterless constructor gave it.
            foreach (var property in typeof(TItem).GetProperties().Where(p => p.CanWrite))
            {
                var column = row.Table.Columns.Cast<DataColumn>().FirstOrDefault(c => string.Equals(c.ColumnName, property.Name, StringComparison.OrdinalIgnoreCase));
                if (column == null || row[column] == DBNull.Value) continue;
                // For a nullable property such as int?, conversion targets the underlying int,
                // which SetValue then stores into the nullable.
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                object value = row[column];
                if (type.IsEnum)
                {
                    // Enums accept either a name, matched ignoring case, or a number. A column
                    // holding 2 becomes the member whose value is 2, even when no member declares
                    // it, since Enum.ToObject does not check.
                    value = value is string ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, value);
                }
                else if (type == typeof(string) && value is DateTime)
                {
                    // A date column read into a string property is formatted by the helper instead
                    // of by ChangeType's default text.
                    value = Utility.Helper.ConvertToUTCDateTimeString(value);
                }
                else
                {
                    // Other values go through Convert.ChangeType, for example an int column into a
                    // long property. A value that cannot convert throws and ends the whole read,
                    // so one bad row fails the entire list.
                    value = Convert.ChangeType(value, type);
                }
                property.SetValue(item, value, null);
            }
            return item;
        }

        #endregion
    }
}
