/*
 * Stores and reads named saved queries, each tied to an environment id, in the saved-queries
 * table. SaveQuery first calls GetSavedQueryByNameAndType to choose between insert and update,
 * then runs the statement on a connection it opens itself. The read methods build parameterised
 * commands without a connection and pass them, with the connection string, to
 * DatabaseManager.ExecuteSQLQuery. They then map rows into entity objects, parsing the stored type
 * text back into SaveQueryType and, where the filter column is read, deserialising its XML into a
 * CompositeFilter. The only shared state is the connection string, and no method here opens a
 * transaction itself.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Transactions;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public class QueryMgmtDb
    {
        /// <summary>
        /// A static initializer runs on first use of any member, so a missing
        /// "RenreTroConnectionString" entry throws a TypeInitializationException (wrapping the
        /// NullReferenceException from ConnectionString) and every later call on the type fails the
        /// same way.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Upserts by name: looks for an existing query with the same environment, type, name (and
        /// subtype for LogicApps) and updates it, otherwise inserts a new row. The queryId argument
        /// is not used to pick the row.
        /// </summary>
        public static void SaveQuery(BizTalkEnvironmentSetting environment,string domainName,string userName,string queryId,string queryName,bool isVisibleInDashboard,SaveQueryType queryType,string querySubType,string serializedCompositeFilter,int maxMatches)
        {
          // The lookup and the following insert are separate statements with no transaction, so
          // two concurrent saves of the same name can both insert.
          var saveQuery = GetSavedQueryByNameAndType(environment.id,queryType,queryName,querySubType);

          // This holds the INSERT or UPDATE text, depending on whether the lookup found a row, and
          // only that one statement runs per call.
          string updateQuerieSql;
          // A null result means no row matched on environment, type and name (and subtype for
          // LogicApps), so a new row is inserted; otherwise the found row is rewritten in place.
          if (saveQuery == null)
          {
              // The column list and the VALUES list both name eleven items in the same order;
              // adding a column means adding it to both lists and declaring a matching parameter
              // below.
              updateQuerieSql =string.Format("INSERT INTO {0} ([Id],[EnvironmentId],[Name],[CreatedByUserName],[DomainName],[QueryType],[QuerySubType],[IsVisibleInDashboard],[SerializedCompositeFilter],[MaxMatches],[LastModifiedDate])VALUES(@id,@environmentId,@name,@createdByUserName, @domainName, @queryType, @querySubType,@isVisibleInDashboard,@serializedCompositeFilter,@maxMatches, @lastModifiedDate)"
                                , SqlTableNames.selvetro_admin_SavedQueries);
              // The connection is opened only for this one command and disposed when the using
              // block ends, even if ExecuteNonQuery throws.
              using (var conn = new SqlConnection(RenreTroConnectionString))
              {
                  conn.Open();
                  using (var cmd = new SqlCommand(updateQuerieSql))
                  {
                   cmd.CommandType = CommandType.Text;
                   cmd.Connection = conn;
                      cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                      // New queries always get a freshly generated id, never the caller's.
                      cmd.Parameters["@id"].Value = (Guid.NewGuid());
                      cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                      // SqlGuid.Parse throws a FormatException when environment.id is not a GUID
                      // string, before any statement reaches the server.
                      cmd.Parameters["@environmentId"].Value = (SqlGuid.Parse(environment.id));
                      cmd.Parameters.Add("@name", SqlDbType.NVarChar);
                      cmd.Parameters["@name"].Value = (queryName);
                      cmd.Parameters.Add("@createdByUserName", SqlDbType.VarChar);
                      cmd.Parameters["@createdByUserName"].Value = (userName);
                      cmd.Parameters.Add("@domainName", SqlDbType.VarChar);
                      cmd.Parameters["@domainName"].Value = (domainName);
                      cmd.Parameters.Add("@queryType", SqlDbType.VarChar);
                      // The enum value is passed as the parameter value for a VarChar column,
                      // where it is stored as its name; GetSavedQueryList and friends parse that
                      // name back with Enum.Parse.
                      cmd.Parameters["@queryType"].Value = (queryType);
                      cmd.Parameters.Add("@querySubType", SqlDbType.VarChar);
                      // ADO.NET treats a parameter whose Value is a null reference as not
                      // supplied, so a null querySubType, userName or domainName makes
                      // ExecuteNonQuery throw instead of storing NULL.
                      cmd.Parameters["@querySubType"].Value = (querySubType);
                      cmd.Parameters.Add("@isVisibleInDashboard", SqlDbType.Bit);
                      cmd.Parameters["@isVisibleInDashboard"].Value = (isVisibleInDashboard);
                      cmd.Parameters.Add("@serializedCompositeFilter", SqlDbType.VarChar);
                      cmd.Parameters["@serializedCompositeFilter"].Value = (serializedCompositeFilter);
                      cmd.Parameters.Add("@maxMatches", SqlDbType.Int);
                      cmd.Parameters["@maxMatches"].Value = (maxMatches);
                       cmd.Parameters.Add("@lastModifiedDate", SqlDbType.DateTime);
                      // The timestamp is set on both the insert and the update branch, so
                      // LastModifiedDate always reflects the latest save of the row.
                      cmd.Parameters["@lastModifiedDate"].Value = (Helper.GetTimeStamp());
                      cmd.ExecuteNonQuery();
                  }
              }
          }
            else
          {
              // Update keeps the found row's id and also rewrites CreatedByUserName with the
              // current user.
              updateQuerieSql = string.Format("UPDATE {0} SET [Name]=@name,[CreatedByUserName]=@createdByUserName,[DomainName]=@domainName,[QueryType]=@queryType,[QuerySubType]=@querySubType,[IsVisibleInDashboard]=@isVisibleInDashboard,[SerializedCompositeFilter]=@serializedCompositeFilter,[MaxMatches]=@maxMatches,[LastModifiedDate]=@lastModifiedDate WHERE [Id] = @id AND [EnvironmentId] = @environmentId "
                              , SqlTableNames.selvetro_admin_SavedQueries);
              // The update opens a fresh connection of its own, separate from the one the lookup
              // used.
              using (var conn = new SqlConnection(RenreTroConnectionString))
              {
                  conn.Open();
                  using (var cmd = new SqlCommand(updateQuerieSql))
                  {
                      cmd.CommandType = CommandType.Text;
                      cmd.Connection = conn;
                      cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                      // saveQuery.id came from Convert.ToString of the Id column of the same
                      // table, so it is the GUID's string form and parses back to the same value.
                      cmd.Parameters["@id"].Value = (SqlGuid.Parse(saveQuery.id));
                      cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                      // The WHERE clause also matches EnvironmentId. The lookup already filtered
                      // on the same environment id, so the found row still matches unless it was
                      // changed between the two calls.
                      cmd.Parameters["@environmentId"].Value = (SqlGuid.Parse(environment.id));
                      cmd.Parameters.Add("@name", SqlDbType.NVarChar);
                      cmd.Parameters["@name"].Value = (queryName);
                      cmd.Parameters.Add("@createdByUserName", SqlDbType.VarChar);
                      cmd.Parameters["@createdByUserName"].Value = (userName);
                      cmd.Parameters.Add("@domainName", SqlDbType.VarChar);
                      cmd.Parameters["@domainName"].Value = (domainName);
                      cmd.Parameters.Add("@queryType", SqlDbType.VarChar);
                      cmd.Parameters["@queryType"].Value = (queryType);
                      cmd.Parameters.Add("@querySubType", SqlDbType.VarChar);
                      cmd.Parameters["@querySubType"].Value = (querySubType);
                      cmd.Parameters.Add("@isVisibleInDashboard", SqlDbType.Bit);
                      cmd.Parameters["@isVisibleInDashboard"].Value = (isVisibleInDashboard);
                      cmd.Parameters.Add("@serializedCompositeFilter", SqlDbType.VarChar);
                      cmd.Parameters["@serializedCompositeFilter"].Value = (serializedCompositeFilter);
                      cmd.Parameters.Add("@maxMatches", SqlDbType.Int);
                      cmd.Parameters["@maxMatches"].Value = (maxMatches);
                      cmd.Parameters.Add("@lastModifiedDate", SqlDbType.DateTime);
                      cmd.Parameters["@lastModifiedDate"].Value = (Helper.GetTimeStamp());
                      cmd.ExecuteNonQuery();
                  }
              }
          }
        }

        /// <summary>
        /// Deletes by id alone, across all environments; a missing id deletes nothing and raises no
        /// error.
        /// </summary>
        internal static void DeleteSavedQuery(Guid queryId)
        {
            // The statement affects zero or one row and the affected-row count from
            // ExecuteNonQuery is discarded, so callers cannot tell whether anything was removed.
            var deleteQuery = string.Format("DELETE FROM {0} WHERE [Id]=@id", SqlTableNames.selvetro_admin_SavedQueries);

            using (var conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand(deleteQuery))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = conn;
                    cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    // queryId is already a Guid, so building the SqlGuid cannot fail on format
                    // here, unlike the string ids in the other methods.
                    cmd.Parameters["@id"].Value = (new SqlGuid(queryId));
                    cmd.ExecuteNonQuery();

                }
            }
        }

        /// <summary>
        /// Returns null, not an empty collection, when the environment has no queries of this type.
        /// </summary>
        internal static SavedQueryListCollection GetSavedQueryList(BizTalkEnvironmentSetting environment,SaveQueryType queryType)
        {
            // Only the columns needed for a list are selected. The filter XML is never read or
            // deserialised here, so this stays cheaper than GetAllSavedQueries.
            var sql = new SqlCommand(string.Format("SELECT  [Id], [Name],[QueryType],[QuerySubType] FROM {0} WHERE [EnvironmentId] = @environmentId AND QueryType=@queryType ORDER BY [Name]", SqlTableNames.selvetro_admin_SavedQueries));

            sql.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // new SqlGuid(string) throws a FormatException when environment.id is not a GUID
            // string.
            sql.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            sql.Parameters.Add("@queryType", SqlDbType.NVarChar);
            sql.Parameters["@queryType"].Value = queryType;
            var manager = new DatabaseManager();
            var dataTable = manager.ExecuteSQLQuery(RenreTroConnectionString, sql);

            // A null table, a null row collection and an empty one are all reported the same way,
            // as null.
            if (dataTable == null || dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }

            var savedQueryConfigurationList = new SavedQueryListCollection();

            // Enum.Parse is case-sensitive here (ignoreCase false), so a stored type that is not
            // an exact SaveQueryType member name throws an ArgumentException and the whole list
            // fails. A NULL QuerySubType becomes an empty string through Convert.ToString.
            savedQueryConfigurationList.AddRange((dataTable.Rows.Cast<DataRow>()).Select(dr => new SaveQueryList
            {
                id = Convert.ToString(dr["Id"]),
                name = Convert.ToString(dr["Name"]),
                queryType = (SaveQueryType)Enum.Parse(typeof(SaveQueryType), Convert.ToString(dr["QueryType"]), false),
                querySubType = Convert.ToString(dr["QuerySubType"])

            }));


            return savedQueryConfigurationList;
        }

        /// <summary>
        /// Loads every saved query of the environment with its filter deserialised, grouped by type
        /// and subtype then name; null when none exist.
        /// </summary>
        internal static SavedQueriesConfigurationList GetAllSavedQueries(BizTalkEnvironmentSetting environment)
        {
            // Sorting is on the stored type text, so types come out in alphabetical order of their
            // names, not in enum order.
            var sql = new SqlCommand(string.Format("SELECT  [Id], [Name],[QueryType],[QuerySubType],[IsVisibleInDashboard],[SerializedCompositeFilter],[MaxMatches] FROM {0} WHERE [EnvironmentId] = @environmentId  ORDER BY [QueryType],[QuerySubType],[Name]", SqlTableNames.selvetro_admin_SavedQueries));

            sql.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sql.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
       
            var manager = new DatabaseManager();
            var dataTable = manager.ExecuteSQLQuery(RenreTroConnectionString, sql);

            // As in the list query, null and empty results both return null.
            if (dataTable == null || dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }

            var savedQueryConfigurationList = new SavedQueriesConfigurationList();

            // Each row's filter is deserialised while the list is built. Convert.ToBoolean and
            // Convert.ToInt32 throw InvalidCastException on DBNull, so a NULL IsVisibleInDashboard
            // or MaxMatches in any row fails the whole call.
            savedQueryConfigurationList.AddRange((dataTable.Rows.Cast<DataRow>()).Select(dr => new SavedQueriesConfiguration
            {
                id = Convert.ToString(dr["Id"]),
                name = Convert.ToString(dr["Name"]),
                queryType = (SaveQueryType)Enum.Parse(typeof(SaveQueryType), Convert.ToString(dr["QueryType"]), false),
                querySubType = Convert.ToString(dr["QuerySubType"]),
                serializedCompositeFilter = XmlSerializerHelper.Deserialize<CompositeFilter>(Convert.ToString(dr["SerializedCompositeFilter"])),
                showInDashboard = Convert.ToBoolean(dr["IsVisibleInDashboard"]),
                maxMatches = Convert.ToInt32(dr["MaxMatches"]),
                

            }));


            return savedQueryConfigurationList;
        }

        /// <summary>
        /// Matches on both id and environment, so an id from another environment yields null.
        /// </summary>
        internal static SaveQuery GetSavedQuery(string environmentId,Guid queryId)
        {
            // TOP(1) caps the result at one row. LastModifiedDate is selected but not copied into
            // the returned object.
            var sql = new SqlCommand(string.Format("SELECT TOP(1) [Id], [Name],[QueryType],[QuerySubType],[IsVisibleInDashboard],[SerializedCompositeFilter],[MaxMatches],[LastModifiedDate] FROM {0} WHERE Id=@queryId AND [EnvironmentId] = @environmentId ", SqlTableNames.selvetro_admin_SavedQueries));

            sql.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // environmentId arrives as a string, so a non-GUID value throws a FormatException when
            // the parameter is built.
            sql.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

            sql.Parameters.Add("@queryId", SqlDbType.UniqueIdentifier);
            sql.Parameters["@queryId"].Value = new SqlGuid(queryId);

            var manager = new DatabaseManager();
            var dataTable = manager.ExecuteSQLQuery(RenreTroConnectionString, sql);

            if (dataTable == null || dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }
            // Only the first row is read; the same DBNull and Enum.Parse rules as in
            // GetAllSavedQueries apply to its columns.
            DataRow dr = dataTable.Rows[0];
            var savedQueriesConfiguration = new SaveQuery
            {
                id = Convert.ToString(dr["Id"]),
                name = Convert.ToString(dr["Name"]),
                queryType = (SaveQueryType)Enum.Parse(typeof(SaveQueryType), Convert.ToString(dr["QueryType"]), false),
                querySubType = Convert.ToString(dr["QuerySubType"]),
                compositeFilter = XmlSerializerHelper.Deserialize<CompositeFilter>(Convert.ToString(dr["SerializedCompositeFilter"])),
                showInDashboard = Convert.ToBoolean(dr["IsVisibleInDashboard"]),
                maxMatches = Convert.ToInt32(dr["MaxMatches"])

            };

            return savedQueriesConfiguration;
        }

        /// <summary>
        /// Subtype only narrows the match for LogicApps; for other types queries with the same name
        /// but different subtypes collide and the first row returned is taken.
        /// </summary>
        public static SaveQuery GetSavedQueryByNameAndType(string environmentId,SaveQueryType queryType, string queryName,string querySubType)
        {
            // The {0} placeholder is filled only after the optional clause is appended, so any
            // appended text must not contain braces or string.Format will misread it.
            var queryString = "SELECT TOP(1) [Id], [Name],[QueryType],[QuerySubType],[IsVisibleInDashboard],[SerializedCompositeFilter],[MaxMatches] FROM {0} WHERE Name=@queryName AND QueryType = @queryType AND EnvironmentId = @environmentId  ";

            // The clause text and its parameter are added under the same condition; they must stay
            // in step or the command references an undeclared parameter.
            if (queryType == SaveQueryType.LogicApps)
            {
                // The leading space keeps the appended clause separate from the text before it;
                // the base string already ends in spaces as well.
                queryString = queryString + " AND QuerySubType=@querySubType";
            }

            queryString = string.Format(queryString , SqlTableNames.selvetro_admin_SavedQueries);
            // The command carries no connection; it is paired with the connection string when
            // handed to ExecuteSQLQuery below.
            var sql = new SqlCommand(queryString); 

            sql.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // A non-GUID environmentId throws a FormatException here. SaveQuery passes
            // environment.id, so that call fails before its own parse.
            sql.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

            // Name is sent as VarChar, so characters outside the database code page may not match
            // names stored through the NVarChar insert.
            sql.Parameters.Add("@queryName", SqlDbType.VarChar);
            sql.Parameters["@queryName"].Value = queryName;

            sql.Parameters.Add("@queryType", SqlDbType.VarChar);
            sql.Parameters["@queryType"].Value = queryType;
            
            if (queryType == SaveQueryType.LogicApps)
            {
                sql.Parameters.Add("@querySubType", SqlDbType.VarChar);
                // For LogicApps, a null querySubType leaves this parameter without a value, so the
                // query fails instead of matching rows whose subtype is NULL.
                sql.Parameters["@querySubType"].Value = querySubType;
            }

            var manager = new DatabaseManager();
            var dataTable = manager.ExecuteSQLQuery(RenreTroConnectionString, sql);

            if (dataTable == null || dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }

            // TOP(1) has no ORDER BY, so when several rows match, the server decides which one is
            // returned.
            var dr = dataTable.Rows[0];

            // The returned id is what SaveQuery uses as the key of its UPDATE, so this mapping
            // must keep copying the Id column.
            return new SaveQuery
            {
                id = Convert.ToString(dr["Id"]),
                name = Convert.ToString(dr["Name"]),
                queryType = (SaveQueryType)Enum.Parse(typeof(SaveQueryType), Convert.ToString(dr["QueryType"]), false),
                querySubType = Convert.ToString(dr["QuerySubType"]),
                compositeFilter = XmlSerializerHelper.Deserialize<CompositeFilter>(Convert.ToString(dr["SerializedCompositeFilter"])),
                showInDashboard = Convert.ToBoolean(dr["IsVisibleInDashboard"]),
                maxMatches = Convert.ToInt32(dr["MaxMatches"])

            };
        }
    }
}
