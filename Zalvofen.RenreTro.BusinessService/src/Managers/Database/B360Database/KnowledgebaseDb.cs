/*
 * Stores and retrieves knowledge base articles in SQL tables, together with the mapping rows that
 * tie each article to a source of a given type and the per-type tag rows that describe it. Every
 * statement formats table names from SqlTableNames into its text and binds values as parameters.
 * It then runs through DatabaseManager or a SqlConnection opened on the shared connection string.
 * Reads turn DataTable rows into article, mapping, tag collection or name/value objects, and
 * return null when nothing matches. Writes change the article, mapping and tag rows together
 * inside one TransactionScope, with tag SQL built from the caller's list so each @tagN lines up
 * with its bound value.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using System.Transactions;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    /// <summary>
    /// All members are static and the only field is the connection string. Each method builds its
    /// own SqlCommand and DatabaseManager, so no command, connection or result is shared between
    /// calls.
    /// </summary>
    public class KnowledgebaseDb
    {
        /// <summary>
        /// Read once, when the type is first used. If the "RenreTroConnectionString" entry is
        /// missing, the type fails to initialize and every method of this class throws.
        /// </summary>
        private static readonly String RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

       

        #region General Methods

        /// <summary>
        /// Finds one article by its Guid id. Only the first row is read, and the returned object's
        /// articleId is left unset, because the query does not select the Id column. The
        /// source-type overloads below either fill articleId themselves or arrive here through a
        /// mapping.
        /// </summary>
        public static KnowledgebaseArticle GetKnowledgebaseArticle(string articleId)
        {
            // The {0} placeholder is the only formatted part. @id is bound below as a
            // uniqueidentifier, so the comparison with Id is done between Guid values rather than
            // between strings.
            const string sqlQuery = @"SELECT Article, Title, LastModifiedDomain, LastModifiedUser, LastModifiedDateTime FROM {0} WHERE Id = @id";

            // Table names are formatted into the SQL text, while all values are passed as
            // parameters.
            var cmd = new SqlCommand(string.Format(sqlQuery, SqlTableNames.selvetro_kb_Article));
            // The parameter is declared with an explicit SqlDbType before its value is set. The
            // type is therefore fixed as uniqueidentifier and is not inferred from the SqlGuid
            // value.
            cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
            // articleId must be Guid text. SqlGuid throws on any other string.
            cmd.Parameters["@id"].Value = new SqlGuid(articleId);


            // A new DatabaseManager is created for every call. The connection string is passed in
            // on each query, so the manager holds nothing between calls that this class relies on.
            var db = new DatabaseManager();
            // ExecuteSQLQuery is given the command and the connection string and returns a
            // DataTable. The three-part check below treats a null table, null Rows and zero rows
            // all as "not found".
            var dt = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            // No matching row yields null rather than an empty article. The same null-on-empty
            // rule holds for every query below.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // Id is matched exactly. If more than one row carried the same id, the first row the
            // server returned would be the one used here.
            var row = dt.Rows[0];

            // Convert.ToString turns a DBNull cell into an empty string. A stored NULL Title or
            // Article therefore comes back as "" on the object, not as null. The date cell goes to
            // Helper.ConvertToUTCDateTimeString as the raw cell value, DBNull included.
            var article = new KnowledgebaseArticle
            {
                article = Convert.ToString(row["Article"]), 
                title = Convert.ToString(row["Title"]),
                lastModifiedDomain = Convert.ToString(row["LastModifiedDomain"]),
                lastModifiedUser = Convert.ToString(row["LastModifiedUser"]),
                lastModifiedDateTime = Helper.ConvertToUTCDateTimeString(row["LastModifiedDateTime"])
            };

            // The result is a new object filled from the row. Nothing is cached, so a second call
            // queries the database again.
            return article;
        }

        /// <summary>
        /// Finds an article by exact title for one source type, limited to a given environment or
        /// to articles with no environment. The tag table is joined only so that its EnvironmentId
        /// column is available to the filter. No tag value other than EnvironmentId takes part in
        /// the match.
        /// </summary>
        public static KnowledgebaseArticle GetKnowledgebaseArticle(string environmentId, KnowledgebaseSourceType sourceType, string articleTitle)
        {
            // The tag table is chosen by source type. The query needs a valid table name here,
            // because it is formatted into the LEFT OUTER JOIN.
            string tagsTableName = String.Empty;
            // Example: sourceType Throttling sets tagsTableName to the throttling tag table, and
            // that name becomes {2} in the LEFT OUTER JOIN below.
            switch (sourceType)
            {
                // The four cases cover the same source types that the delete and tag-existence
                // checks switch on. A type added to the enum has to be added in each of those
                // places for its tag table to be used.
                case KnowledgebaseSourceType.ServiceInstance:
                    tagsTableName = SqlTableNames.selvetro_kb_ServiceInstanceTags;
                    break;
                case KnowledgebaseSourceType.EventLog:
                    tagsTableName = SqlTableNames.selvetro_kb_EventLogTags;
                    break;
                case KnowledgebaseSourceType.Throttling:
                    tagsTableName = SqlTableNames.selvetro_kb_ThrottlingTags;
                    break;
                case KnowledgebaseSourceType.ESBFault:
                    tagsTableName = SqlTableNames.selvetro_kb_ESBPortalTags;
                    break;
            }
            // TOP 1 keeps a single article when the joins yield several rows, for example several
            // tag rows. Articles whose EnvironmentId is NULL match any environment.
            const string sqlQuery = @"SELECT Top 1 Art.Id ,Article, Title, LastModifiedDomain, LastModifiedUser, LastModifiedDateTime FROM {0} Art INNER JOIN {1} mapping on Art.Id = mapping.ArticleId  LEFT OUTER JOIN  {2} tags  on Art.Id = tags.ArticleId Where Title = @title AND (EnvironmentId = @environmentId or EnvironmentId IS NULL) AND mapping.SourceType=@sourceType ";
            // The format arguments are positional: {0} is the article table aliased Art, {1} the
            // mapping table aliased mapping, and {2} the tag table chosen above, aliased tags.
            var cmd = new SqlCommand(string.Format(sqlQuery, SqlTableNames.selvetro_kb_Article, SqlTableNames.selvetro_kb_SourceMapping, tagsTableName));
            // Title is compared with = and no wildcard, so only an exact match counts. Whether
            // letter case matters depends on the column collation, not on this code.
            cmd.Parameters.Add("@title", SqlDbType.NVarChar);
            // A null title is sent as an empty string, so the query then matches only articles
            // whose title is empty.
            cmd.Parameters["@title"].Value = (object)articleTitle ?? string.Empty;
            // EnvironmentId is bound as text rather than as a uniqueidentifier. The caller's id
            // string is therefore compared exactly as given.
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            // An empty or null environment id is replaced by the empty-Guid text. In practice that
            // leaves mostly the rows with a NULL EnvironmentId to match.
            cmd.Parameters["@environmentId"].Value = string.IsNullOrEmpty(environmentId) ? Guid.Empty.ToString() : environmentId;
            // The mapping's SourceType column holds text. The value below is the enum member name,
            // for example "EventLog", the same text that AddKnowledgebaseArticle writes into new
            // mapping rows.
            cmd.Parameters.Add("@sourceType", SqlDbType.NVarChar);
            // Enum.ToString yields the member name, so this value agrees with the literal source
            // type strings, such as 'ServiceInstance', used by the tag list queries further down.
            cmd.Parameters["@sourceType"].Value = sourceType.ToString();

            // Same null-on-empty handling as the id lookup. No row, no table and a null table all
            // give null back to the caller.
            var db = new DatabaseManager();
            var dt = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // TOP 1 in the query guarantees at most one row here. With several qualifying rows,
            // which one arrives first is up to the server, since the query has no ORDER BY.
            var row = dt.Rows[0];

            // Unlike the id lookup, this one selects Art.Id, so articleId is filled. A caller that
            // starts from a title can then use the id for update or delete.
            var article = new KnowledgebaseArticle
            {
                articleId = Convert.ToString(row["Id"]),
                article = Convert.ToString(row["Article"]),
                title = Convert.ToString(row["Title"]),
                lastModifiedDomain = Convert.ToString(row["LastModifiedDomain"]),
                lastModifiedUser = Convert.ToString(row["LastModifiedUser"]),
                lastModifiedDateTime = Helper.ConvertToUTCDateTimeString(row["LastModifiedDateTime"])
            };

            return article;
        }

        /// <summary>
        /// Resolves the source to an article id through the mapping table, then reuses the id
        /// lookup. This costs two round trips, and the result carries no articleId, just like the
        /// id lookup.
        /// </summary>
        internal static KnowledgebaseArticle GetKnowledgebaseArticle(KnowledgebaseSourceType sourceType, string sourceId)
        {
            // An empty id means no mapping exists for this source, so null is returned without
            // querying the article table.
            var articleId = GetArticleId(sourceType, sourceId);
            // GetArticleId returns the stored uniqueidentifier as text. The id lookup parses it
            // back into a SqlGuid, so the round trip keeps the same Guid value.
            return String.IsNullOrEmpty(articleId) ? null : GetKnowledgebaseArticle(Convert.ToString(articleId));
        }

        /// <summary>
        /// Returns one entry per source id for a source type, mapping SourceId to ArticleId. When
        /// no mapping rows exist the result is null, not an empty dictionary, so callers have to
        /// check for null before looking up keys.
        /// </summary>
        internal static Dictionary<string, string> GetKnowledgebaseMappings(KnowledgebaseSourceType source)
        {
            // No ORDER BY is given. "First one read" for duplicate source ids therefore means the
            // first row in whatever order the server returns.
            const string sqlQuery = @"SELECT SourceId, ArticleId FROM {0} WHERE SourceType = @sourceType";

            var cmd = new SqlCommand(string.Format(sqlQuery, SqlTableNames.selvetro_kb_SourceMapping));
            cmd.Parameters.Add("@sourceType", SqlDbType.NVarChar);
            cmd.Parameters["@sourceType"].Value = source;


            var db = new DatabaseManager();
            var dt = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // Keys are SourceId. If two mappings of this source type share a SourceId, the first
            // one read is kept.
            var returnResult = new Dictionary<String, String>();
            // Example: rows (S1, A1), (S1, A2), (S2, A3) give the dictionary {S1: A1, S2: A3}. The
            // A2 mapping is not visible through this method, but it still exists in the table.
            foreach (DataRow row in dt.Rows)
            {
                // Keys are compared with the dictionary's default string comparer, which is
                // case-sensitive. "s1" and "S1" from the database would therefore become two
                // separate keys.
                string sourceId = Convert.ToString(row["SourceId"]);
                string articleId = Convert.ToString(row["ArticleId"]);
                if (!returnResult.ContainsKey(sourceId)) returnResult.Add(sourceId, articleId);
            }

            return returnResult;
        }


        /// <summary>
        /// Unlike the dictionary version, this returns every mapping row, including several for the
        /// same SourceId.
        /// </summary>
        internal static KBSourceMappingCollection GetKnowledgebaseMappings2(KnowledgebaseSourceType source)
        {
            const string sqlQuery = @"SELECT [Id], [SourceType], [SourceId], [ArticleId] FROM {0} WHERE [SourceType] = @sourceType";

            var cmd = new SqlCommand(string.Format(sqlQuery, SqlTableNames.selvetro_kb_SourceMapping));
            cmd.Parameters.Add("@sourceType", SqlDbType.NVarChar);
            cmd.Parameters["@sourceType"].Value = source;


            var db = new DatabaseManager();
            var dt = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }

            // Rows are added in the order read, one KBSourceMapping per row. Nothing is merged or
            // de-duplicated, which is the difference from the dictionary version above.
            var returnResult = new KBSourceMappingCollection();
            foreach (DataRow row in dt.Rows)
            {
                string id = Convert.ToString(row["Id"]);
                string sourceType = Convert.ToString(row["SourceType"]);
                string sourceId = Convert.ToString(row["SourceId"]);
                string articleId = Convert.ToString(row["ArticleId"]);
                // SourceMappingId carries the mapping row's own Id, while SourceType is the stored
                // text, not the enum. Callers get back exactly what is in the row.
                returnResult.Add(new KBSourceMapping { SourceMappingId = id, SourceType = sourceType, ArticleId = articleId, SourceId = sourceId });
            }
            return returnResult;
        }

        /// <summary>
        /// Delegates to the article query, so its result is the same joined list, one entry per
        /// mapping and tag row.
        /// </summary>
        internal static KBServiceInstanceTagTypeCollection GetServiceInstanceTags()
        {
            // Both method names give the same collection. Any change to the article query's
            // columns or order is seen by callers of either name.
            return GetServiceInstanceKBArticles();
        }

       
        /// <summary>
        /// Lists every ServiceInstance mapping with its article title and, where one exists, the
        /// matching tag row. The query text is built with AppendLine, which ends each piece with a
        /// newline, so keywords at the end of one piece and the start of the next stay apart.
        /// </summary>
        internal static KBServiceInstanceTagTypeCollection GetServiceInstanceKBArticles()
        {
            var sqlQuery = new StringBuilder();
            // a.Id and t.Id are aliased to ArticleId and TagId. Both tables have an Id column, so
            // without the aliases the DataTable could not hold the two under distinct names.
            sqlQuery.AppendLine("select a.Title, a.Id as ArticleId, s.SourceId,");
            sqlQuery.AppendLine("t.Id as TagId,  t.EnvironmentId, t.ServiceName, t.ServiceClass, t.ServiceStatus, t.ApplicationName, t.HostName, t.Adapter, t.URI,t.ErrorTextToken ");
            sqlQuery.AppendLine("from  ");
            // The inner JOIN from article to mapping drops articles that have no mapping row. Only
            // mapped articles ever show up in this list.
            sqlQuery.AppendLine("{0} a JOIN {1} s ON a.Id  = s.ArticleId  ");
            // The LEFT JOIN keeps mapped articles that have no tag row. Their tag fields come back
            // as empty strings, because Convert.ToString turns DBNull into "".
            sqlQuery.AppendLine("LEFT JOIN {2} t ON (s.SourceId  = t.SourceId and s.ArticleId = t.ArticleId) ");
            // Only this list is ordered, by source then environment. The other tag lists come back
            // in whatever order the server returns.
            sqlQuery.AppendLine("WHERE s.SourceType = 'ServiceInstance' ORDER BY s.SourceId,t.EnvironmentId");

            // The only placeholders are table names. The source type is a literal in the text, so
            // this query has no parameters and is run through the string overload of
            // ExecuteSQLQuery.
            var queryText = String.Format(sqlQuery.ToString(), SqlTableNames.selvetro_kb_Article,
                SqlTableNames.selvetro_kb_SourceMapping, SqlTableNames.selvetro_kb_ServiceInstanceTags);

            var db = new DatabaseManager();
            // This overload takes plain SQL text instead of a SqlCommand, which fits here because
            // nothing needs to be bound.
            var dt = db.ExecuteSQLQuery(RenreTroConnectionString, queryText);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            var returnResult = new KBServiceInstanceTagTypeCollection();
            // One object is made per joined row. An article mapped to two source ids, or with two
            // tag rows for one source, appears more than once.
            foreach (DataRow row in dt.Rows)
            {
                // TagId is empty only when the LEFT JOIN found no tag row. A caller can use an
                // empty TagId to tell "mapped but untagged" apart from "tagged with empty values".
                var tagId = Convert.ToString(row["TagId"]);
                var title = Convert.ToString(row["Title"]);
                var sourceId = Convert.ToString(row["SourceId"]);
                var articleId = Convert.ToString(row["ArticleId"]);
                var environmentId = Convert.ToString(row["EnvironmentId"]);
                var serviceName = Convert.ToString(row["ServiceName"]);
                var serviceClass = Convert.ToString(row["ServiceClass"]);
                var serviceStatus = Convert.ToString(row["ServiceStatus"]);
                var applicationName = Convert.ToString(row["ApplicationName"]);
                var hostName = Convert.ToString(row["HostName"]);
                var adapter = Convert.ToString(row["Adapter"]);
                var Uri = Convert.ToString(row["URI"]);
                var errorTextToken = Convert.ToString(row["ErrorTextToken"]);
                // Every field is a string, copied straight from the row. No type conversion or
                // validation happens here.
                returnResult.Add(new KBServiceInstanceTagType { TagId = tagId, Title = title, SourceId = sourceId, ArticleId = articleId, EnvironmentId = environmentId, ServiceName = serviceName, ServiceClass = serviceClass, ServiceStatus = serviceStatus, ApplicationName = applicationName, HostName = hostName, Adapter = adapter, URI = Uri, ErrorTextToken = errorTextToken });
            }
            return returnResult;
        }

        /// <summary>
        /// Same shape as the service instance list, joined to the event log tag table and filtered
        /// on the literal 'EventLog', which matches the name that sourceType.ToString() stores for
        /// that type.
        /// </summary>
        internal static KBEventLogTagTypeCollection GetEventLogTags()
        {
            //[Id],[SourceId],[ArticleId],[EnvironmentId],[ComputerName],[Source],[Category],[LogUser],[LogName],[LogType],[MessageTextToken]
            var sqlQuery = new StringBuilder();
            // The Title, ArticleId and SourceId aliases match the names used by the other tag
            // lists, so each list reads those three columns the same way.
            sqlQuery.AppendLine("select a.Title, a.Id as ArticleId, s.SourceId, ");
            sqlQuery.AppendLine("t.Id as TagId,  t.EnvironmentId, t.ComputerName, t.Source, t.Category, t.LogUser, t.LogName, t.LogType, t.MessageTextToken ");
            sqlQuery.AppendLine("from  ");
            sqlQuery.AppendLine("{0} a JOIN {1} s ON a.Id  = s.ArticleId  ");
            sqlQuery.AppendLine("LEFT JOIN {2} t ON (s.SourceId  = t.SourceId and s.ArticleId = t.ArticleId) ");
            sqlQuery.AppendLine("WHERE s.SourceType = 'EventLog' ");

            var queryText = String.Format(sqlQuery.ToString(), SqlTableNames.selvetro_kb_Article,
                SqlTableNames.selvetro_kb_SourceMapping, SqlTableNames.selvetro_kb_EventLogTags);

            var db = new DatabaseManager();
            // Null is returned when no EventLog mappings exist at all, not only when tags are
            // missing. The LEFT JOIN still yields a row for a mapped article without tags.
            var dt = db.ExecuteSQLQuery(RenreTroConnectionString, queryText);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            var returnResult = new KBEventLogTagTypeCollection();
            foreach (DataRow row in dt.Rows)
            {
                var title = Convert.ToString(row["Title"]);
                var tagId = Convert.ToString(row["TagId"]);
                var sourceId = Convert.ToString(row["SourceId"]);
                var articleId = Convert.ToString(row["ArticleId"]);
                var environmentId = Convert.ToString(row["EnvironmentId"]);
                var computerName = Convert.ToString(row["ComputerName"]);
                var source = Convert.ToString(row["Source"]);
                var category = Convert.ToString(row["Category"]);
                var logUser = Convert.ToString(row["LogUser"]);
                var logName = Convert.ToString(row["LogName"]);
                var logType = Convert.ToString(row["LogType"]);
                var messageTextToken = Convert.ToString(row["MessageTextToken"]);
                // As with the service instance list, a mapped article without a tag row becomes
                // one entry whose TagId and tag fields are all empty strings.
                returnResult.Add(new KBEventLogTagType { TagId = tagId, Title = title, SourceId = sourceId, ArticleId = articleId, EnvironmentId = environmentId, ComputerName = computerName, Source = source, Category = category, LogUser = logUser, LogName = logName, LogType = logType, MessageTextToken = messageTextToken });
            }
            return returnResult;
        }

        /// <summary>
        /// ESB PORTAL TAGS
        /// </summary>
        /// <returns></returns>
        public static KBESBPortalTagTypeCollection GetESBPortalTags()
        {
            //[Id],[SourceId],[ArticleId],
            //[EnvironmentId],[ApplicationName],[Category],[Scope],[ServiceName],[ComputerName],[FaultGenerator],[FaultSeverity],[FaultTextToken],[ErrorMessageTextToken],[ErrorType]
            var sqlQuery = new StringBuilder();
            // This is the only tag list declared public. Its column order differs from the tag
            // table's, but the row loop below reads each column by name, so the order does not
            // matter.
            sqlQuery.AppendLine("select a.Title, a.Id as ArticleId, s.SourceId, t.Id as TagId,  ");
            sqlQuery.AppendLine("t.ApplicationName,t.Category, t.ComputerName,t.EnvironmentId, t.ErrorMessageTextToken, t.ErrorType, ");
            sqlQuery.AppendLine("t.FaultGenerator, t.FaultSeverity, t.FaultTextToken, t.Scope, t.ServiceName ");
            sqlQuery.AppendLine("from  ");
            sqlQuery.AppendLine("{0} a JOIN {1} s ON a.Id  = s.ArticleId  ");
            sqlQuery.AppendLine("LEFT JOIN {2} t ON (s.SourceId  = t.SourceId and s.ArticleId = t.ArticleId) ");
            // 'ESBFault' is the enum member name for this source type. The SELECT reads the ESB
            // portal tag table, the same table the title lookup and delete use for ESBFault.
            sqlQuery.AppendLine("WHERE s.SourceType = 'ESBFault' ");

            var queryText = String.Format(sqlQuery.ToString(), SqlTableNames.selvetro_kb_Article,
                SqlTableNames.selvetro_kb_SourceMapping, SqlTableNames.selvetro_kb_ESBPortalTags);

            var db = new DatabaseManager();
            // Same null-on-empty rule: without ESBFault mappings the caller gets null, not an
            // empty collection.
            var dt = db.ExecuteSQLQuery(RenreTroConnectionString, queryText);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            var returnResult = new KBESBPortalTagTypeCollection();
            foreach (DataRow row in dt.Rows)
            {
                var title = Convert.ToString(row["Title"]);
                var tagId = Convert.ToString(row["TagId"]);
                var sourceId = Convert.ToString(row["SourceId"]);
                var articleId = Convert.ToString(row["ArticleId"]);
                var environmentId = Convert.ToString(row["EnvironmentId"]);
                var applicationName = Convert.ToString(row["ApplicationName"]);
                var category = Convert.ToString(row["Category"]);
                var scope = Convert.ToString(row["Scope"]);
                var serviceName = Convert.ToString(row["ServiceName"]);
                var computerName = Convert.ToString(row["ComputerName"]);
                var faultGenerator = Convert.ToString(row["FaultGenerator"]);
                var faultSeverity = Convert.ToString(row["FaultSeverity"]);
                var faultTextToken = Convert.ToString(row["FaultTextToken"]);
                var errorMessageTextToken = Convert.ToString(row["ErrorMessageTextToken"]);
                var errorType = Convert.ToString(row["ErrorType"]);
                // Fifteen string fields are copied into one KBESBPortalTagType per row. Each field
                // name matches the tag column it comes from.
                returnResult.Add(new KBESBPortalTagType { TagId = tagId, Title = title, SourceId = sourceId, ArticleId = articleId, EnvironmentId = environmentId, ApplicationName = applicationName, Category = category, Scope = scope, ServiceName = serviceName, ComputerName = computerName, FaultGenerator = faultGenerator, FaultSeverity = faultSeverity, FaultTextToken = faultTextToken, ErrorMessageTextToken = errorMessageTextToken, ErrorType = errorType });
            }
            return returnResult;
        }

        /// <summary>
        /// Throttling list: the same join pattern as the other lists, with only three tag columns
        /// besides the ids.
        /// </summary>
        internal static KBThrottlingTagTypeCollection GetThrottlingTags()
        {
            //[Id],[SourceId],[ArticleId],[EnvironmentId],[HostName],[ComputerName]
            var sqlQuery = new StringBuilder();
            sqlQuery.AppendLine("select a.Title, a.Id as ArticleId, s.SourceId, ");
            sqlQuery.AppendLine("t.Id as TagId, t.EnvironmentId, t.HostName, t.ComputerName ");
            sqlQuery.AppendLine("from  ");
            sqlQuery.AppendLine("{0} a JOIN {1} s ON a.Id  = s.ArticleId  ");
            // The join matches on both SourceId and ArticleId. A tag row belongs to one exact
            // mapping pair, not just to an article.
            sqlQuery.AppendLine("LEFT JOIN {2} t ON (s.SourceId  = t.SourceId and s.ArticleId = t.ArticleId)  ");
            sqlQuery.AppendLine("WHERE s.SourceType = 'Throttling' ");

            var queryText = String.Format(sqlQuery.ToString(), SqlTableNames.selvetro_kb_Article,
                SqlTableNames.selvetro_kb_SourceMapping, SqlTableNames.selvetro_kb_ThrottlingTags);

            var db = new DatabaseManager();
            // Null is returned when no Throttling mappings exist.
            var dt = db.ExecuteSQLQuery(RenreTroConnectionString, queryText);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            var returnResult = new KBThrottlingTagTypeCollection();
            foreach (DataRow row in dt.Rows)
            {
                var title = Convert.ToString(row["Title"]);
                // The column is read as "tagId" while the query aliases it TagId. DataRow column
                // lookup ignores case, so both refer to the same column.
                var tagId = Convert.ToString(row["tagId"]);
                var sourceId = Convert.ToString(row["SourceId"]);
                var articleId = Convert.ToString(row["ArticleId"]);
                var environmentId = Convert.ToString(row["EnvironmentId"]);
                var HostName = Convert.ToString(row["HostName"]);
                var computerName = Convert.ToString(row["ComputerName"]);
                // HostName is read into a local that shares the property's name. Each property
                // gets its own column value.
                returnResult.Add(new KBThrottlingTagType { TagId = tagId, Title = title, SourceId = sourceId, ArticleId = articleId, EnvironmentId = environmentId, HostName = HostName, ComputerName = computerName });
            }
            return returnResult;
        }


        /// <summary>
        /// Returns the tag values stored for one source and article pair as name/value entries.
        /// Null is returned when no tag row exists, and an empty list when a row exists but every
        /// tag column is NULL or empty.
        /// </summary>
        internal static NameValueList GetServiceInstanceTags(string sourceId, string articleId)
        {
            // Id, SourceId and ArticleId are selected but not read below. Only the nine tag
            // columns become entries.
            const string sqlQuery = @"SELECT [Id],[SourceId],[ArticleId],[EnvironmentId],[ServiceName],[ServiceClass],[ServiceStatus],[ApplicationName],[HostName],[Adapter],[URI],[ErrorTextToken] FROM {0} WHERE [SourceId] =@sourceId AND [ArticleId]=@articleId";

            var cmd = new SqlCommand(string.Format(sqlQuery, SqlTableNames.selvetro_kb_ServiceInstanceTags));
            // sourceId is bound exactly as given. A null here sets the parameter value to null
            // rather than an empty string, unlike the tag insert, which stores "" for a null
            // source id.
            cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
            cmd.Parameters["@sourceId"].Value = sourceId;
            cmd.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
            // articleId has to be Guid text, or SqlGuid throws before the query runs.
            cmd.Parameters["@articleId"].Value = new SqlGuid(articleId);
            // Unlike the list methods, this uses the SqlCommand overload, because the source and
            // article ids are bound as parameters.
            var db = new DatabaseManager();
            var dt = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // Only the first tag row for this source and article pair is read.
            var row = dt.Rows[0];

            var environmentId = Convert.ToString(row["EnvironmentId"]);
            var serviceName = Convert.ToString(row["ServiceName"]);
            var serviceClass = Convert.ToString(row["ServiceClass"]);
            var serviceStatus = Convert.ToString(row["ServiceStatus"]);
            var applicationName = Convert.ToString(row["ApplicationName"]);
            var hostName = Convert.ToString(row["HostName"]);
            var adapter = Convert.ToString(row["Adapter"]);
            var Uri = Convert.ToString(row["URI"]);
            var errorTextToken = Convert.ToString(row["ErrorTextToken"]);
            // Example: a row with HostName "H1" and every other tag column NULL yields a list
            // holding just { HostName = "H1" }.
            var returnResult = new NameValueList();
            // Only non-empty columns become entries, so NULL and empty-string tags are both left
            // out of the list.
            if (!string.IsNullOrEmpty(environmentId))
                returnResult.Add(new NameValue { PropKey = "EnvironmentId", PropValue = environmentId });
            // The PropKey strings are the enum member names that InsertKnowledgebaseTags and
            // UpdateKnowledgebaseTags parse. A list read here can be passed back to them without
            // renaming keys.
            if (!string.IsNullOrEmpty(serviceName))
                returnResult.Add(new NameValue { PropKey = "ServiceName", PropValue = serviceName });
            if (!string.IsNullOrEmpty(serviceClass))
                returnResult.Add(new NameValue { PropKey = "ServiceClass", PropValue = serviceClass });
            if (!string.IsNullOrEmpty(serviceStatus))
                returnResult.Add(new NameValue { PropKey = "ServiceStatus", PropValue = serviceStatus });
            if (!string.IsNullOrEmpty(applicationName))
                returnResult.Add(new NameValue { PropKey = "ApplicationName", PropValue = applicationName });
            if (!string.IsNullOrEmpty(hostName))
                returnResult.Add(new NameValue { PropKey = "HostName", PropValue = hostName });
            if (!string.IsNullOrEmpty(adapter))
                returnResult.Add(new NameValue { PropKey = "Adapter", PropValue = adapter });
            if (!string.IsNullOrEmpty(Uri))
                returnResult.Add(new NameValue { PropKey = "URI", PropValue = Uri });
            if (!string.IsNullOrEmpty(errorTextToken))
                returnResult.Add(new NameValue { PropKey = "ErrorTextToken", PropValue = errorTextToken });

            // Entries come in a fixed column order, not in the order the tags were saved.
            return returnResult;
        }

        /// <summary>
        /// Event log version of the pair lookup. Same rules: first row only, null when no row, and
        /// empty columns left out.
        /// </summary>
        internal static NameValueList GetEventLogTags(string sourceId, string articleId)
        {
            const string sqlQuery = @"SELECT [Id],[SourceId],[ArticleId],[EnvironmentId],[ComputerName],[Source],[Category],[LogUser],[LogName],[LogType],[MessageTextToken] FROM {0} WHERE [SourceId] =@sourceId AND [ArticleId]=@articleId ";

            var cmd = new SqlCommand(string.Format(sqlQuery, SqlTableNames.selvetro_kb_EventLogTags));
            cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
            cmd.Parameters["@sourceId"].Value = sourceId;
            cmd.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
            // An articleId that is not Guid text makes SqlGuid throw here, before the command is
            // sent.
            cmd.Parameters["@articleId"].Value = new SqlGuid(articleId);
            var db = new DatabaseManager();
            var dt = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // Only the first matching row is read. Any further tag rows for the same pair are
            // ignored.
            var row = dt.Rows[0];

            var environmentId = Convert.ToString(row["EnvironmentId"]);
            var computerName = Convert.ToString(row["ComputerName"]);
            var source = Convert.ToString(row["Source"]);
            var category = Convert.ToString(row["Category"]);
            var logUser = Convert.ToString(row["LogUser"]);
            var logName = Convert.ToString(row["LogName"]);
            var logType = Convert.ToString(row["LogType"]);
            var messageTextToken = Convert.ToString(row["MessageTextToken"]);
            var returnResult = new NameValueList();

            // A tag stored as "" is left out, the same as a NULL one, so this list cannot show
            // whether a column held an empty string or no value.
            if (!string.IsNullOrEmpty(environmentId))
                returnResult.Add(new NameValue { PropKey = "EnvironmentId", PropValue = environmentId });
            if (!string.IsNullOrEmpty(computerName))
                returnResult.Add(new NameValue { PropKey = "ComputerName", PropValue = computerName });
            if (!string.IsNullOrEmpty(source))
                returnResult.Add(new NameValue { PropKey = "Source", PropValue = source });
            if (!string.IsNullOrEmpty(category))
                returnResult.Add(new NameValue { PropKey = "Category", PropValue = category });
            if (!string.IsNullOrEmpty(logUser))
                returnResult.Add(new NameValue { PropKey = "LogUser", PropValue = logUser });
            if (!string.IsNullOrEmpty(logName))
                returnResult.Add(new NameValue { PropKey = "LogName", PropValue = logName });
            if (!string.IsNullOrEmpty(logType))
                returnResult.Add(new NameValue { PropKey = "LogType", PropValue = logType });
            if (!string.IsNullOrEmpty(messageTextToken))
                returnResult.Add(new NameValue { PropKey = "MessageTextToken", PropValue = messageTextToken });


            // The list may be empty, which differs from the null returned when no tag row exists.
            return returnResult;
        }

        /// <summary>
        /// ESB PORTAL TAGS
        /// </summary>
        /// <returns></returns>
        internal static NameValueList GetESBPortalTags(string sourceId, string articleId)
        {
            // ESB portal pair lookup. It reads the same table, with the same eleven tag columns,
            // that the ESB tag insert and update write.
            const string sqlQuery = @"SELECT [Id],[SourceId],[ArticleId],[EnvironmentId],[ApplicationName],[Category],[Scope],[ServiceName],[ComputerName],[FaultGenerator],[FaultSeverity],[FaultTextToken],[ErrorMessageTextToken],[ErrorType] FROM {0} WHERE [SourceId] =@sourceId AND [ArticleId]=@articleId ";

            var cmd = new SqlCommand(string.Format(sqlQuery, SqlTableNames.selvetro_kb_ESBPortalTags));
            cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
            cmd.Parameters["@sourceId"].Value = sourceId;
            cmd.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
            // Same Guid text requirement for articleId as the other pair lookups.
            cmd.Parameters["@articleId"].Value = new SqlGuid(articleId);
            var db = new DatabaseManager();
            var dt = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // First row only, as in the other pair lookups.
            var row = dt.Rows[0];
            var environmentId = Convert.ToString(row["EnvironmentId"]);
            var applicationName = Convert.ToString(row["ApplicationName"]);
            var category = Convert.ToString(row["Category"]);
            var scope = Convert.ToString(row["Scope"]);
            var serviceName = Convert.ToString(row["ServiceName"]);
            var computerName = Convert.ToString(row["ComputerName"]);
            var faultGenerator = Convert.ToString(row["FaultGenerator"]);
            var faultSeverity = Convert.ToString(row["FaultSeverity"]);
            var faultTextToken = Convert.ToString(row["FaultTextToken"]);
            var errorMessageTextToken = Convert.ToString(row["ErrorMessageTextToken"]);
            var errorType = Convert.ToString(row["ErrorType"]);
            var returnResult = new NameValueList();

            // Eleven possible entries, each present only when its column is non-empty. Keys use
            // the same spelling as KBESBPortalTag.
            if (!string.IsNullOrEmpty(environmentId))
                returnResult.Add(new NameValue { PropKey = "EnvironmentId", PropValue = environmentId });
            if (!string.IsNullOrEmpty(applicationName))
                returnResult.Add(new NameValue { PropKey = "ApplicationName", PropValue = applicationName });
            if (!string.IsNullOrEmpty(category))
                returnResult.Add(new NameValue { PropKey = "Category", PropValue = category });
            if (!string.IsNullOrEmpty(scope))
                returnResult.Add(new NameValue { PropKey = "Scope", PropValue = scope });
            if (!string.IsNullOrEmpty(serviceName))
                returnResult.Add(new NameValue { PropKey = "ServiceName", PropValue = serviceName });
            if (!string.IsNullOrEmpty(computerName))
                returnResult.Add(new NameValue { PropKey = "ComputerName", PropValue = computerName });
            if (!string.IsNullOrEmpty(faultGenerator))
                returnResult.Add(new NameValue { PropKey = "FaultGenerator", PropValue = faultGenerator });
            if (!string.IsNullOrEmpty(faultSeverity))
                returnResult.Add(new NameValue { PropKey = "FaultSeverity", PropValue = faultSeverity });
            if (!string.IsNullOrEmpty(faultTextToken))
                returnResult.Add(new NameValue { PropKey = "FaultTextToken", PropValue = faultTextToken });
            if (!string.IsNullOrEmpty(errorMessageTextToken))
                returnResult.Add(new NameValue { PropKey = "ErrorMessageTextToken", PropValue = errorMessageTextToken });
            if (!string.IsNullOrEmpty(errorType))
                returnResult.Add(new NameValue { PropKey = "ErrorType", PropValue = errorType });
            
            // The returned list follows the column order of the checks above.
            return returnResult;
        }


        /// <summary>
        /// Throttling pair lookup, with at most three entries: EnvironmentId, HostName and
        /// ComputerName.
        /// </summary>
        internal static NameValueList GetThrottlingTags(string sourceId, string articleId)
        {
            const string sqlQuery = @"SELECT [Id],[SourceId],[ArticleId],[EnvironmentId],[HostName],[ComputerName] FROM {0} WHERE [SourceId] =@sourceId AND [ArticleId]=@articleId";

            var cmd = new SqlCommand(string.Format(sqlQuery, SqlTableNames.selvetro_kb_ThrottlingTags));
            cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
            cmd.Parameters["@sourceId"].Value = sourceId;
            cmd.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
            // articleId must parse as a Guid. A malformed value throws before any SQL runs.
            cmd.Parameters["@articleId"].Value = new SqlGuid(articleId);
            var db = new DatabaseManager();
            var dt = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // First row only. The three columns are read by name.
            var row = dt.Rows[0];

            var environmentId = Convert.ToString(row["EnvironmentId"]);
            var hostName = Convert.ToString(row["HostName"]);
            var computerName = Convert.ToString(row["ComputerName"]);
            var returnResult = new NameValueList();

            if (!string.IsNullOrEmpty(environmentId))
                returnResult.Add(new NameValue { PropKey = "EnvironmentId", PropValue = environmentId });
            if (!string.IsNullOrEmpty(hostName))
                returnResult.Add(new NameValue { PropKey = "HostName", PropValue = hostName });
            if (!string.IsNullOrEmpty(computerName))
                returnResult.Add(new NameValue { PropKey = "ComputerName", PropValue = computerName });
            // The list is empty, not null, when the tag row exists but all three columns are NULL
            // or empty.
            return returnResult;
        }

        /// <summary>
        /// Returns the source ids that have at least one mapping of the given type. Each id appears
        /// once, however many articles map to it.
        /// </summary>
        internal static KnowledgebaseSourceIds GetKnowledgebaseSourceIds(KnowledgebaseSourceType sourceType)
        {
            // DISTINCT is applied by the server, so source ids that differ only in letter case may
            // or may not be merged, depending on the column collation.
            const string sqlQuery = @"SELECT DISTINCT SourceId FROM {0} WHERE SourceType = @sourceType";

            var cmd = new SqlCommand(string.Format(sqlQuery, SqlTableNames.selvetro_kb_SourceMapping));
            cmd.Parameters.Add("@sourceType", SqlDbType.NVarChar);
            cmd.Parameters["@sourceType"].Value = sourceType;


            var db = new DatabaseManager();
            // The mapping rows are reduced to distinct SourceIds. The list comes from the helper
            // and is added as returned.
            var dt = db.ExecuteSQLQueryToList(RenreTroConnectionString, cmd, "SourceId");
            // The result is a new KnowledgebaseSourceIds filled with AddRange. Its contents are
            // exactly what the helper returned.
            var returnResult = new KnowledgebaseSourceIds();
            returnResult.AddRange(dt);
            return returnResult;
        }


        /// <summary>
        /// Reports whether the article table has any rows at all. Mappings and tags are not looked
        /// at, so an article with no mapping still counts.
        /// </summary>
        internal static bool IsAnyKnowledgebaseArticleConfigured()
        {
            // Only the table name is formatted in and no parameters are needed, so the plain text
            // overload of ExecuteScalar is used.
            string sqlQuery = string.Format(@"SELECT count(*) FROM {0}", SqlTableNames.selvetro_kb_Article);

            var db = new DatabaseManager();
            var count = db.ExecuteScalar(RenreTroConnectionString, sqlQuery);
            // COUNT(*) always returns a number. The null and DBNull checks only guard against a
            // helper that returns nothing.
            if (count is DBNull || count == null)
            {
                return false;
            }
            // COUNT(*) returns an int, so Convert.ToInt32 keeps the value unchanged. Any count of
            // one or more gives true.
            if (Convert.ToInt32(count) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the body of the article that the source mapping points to and stamps the
        /// modification fields. No TransactionScope is opened here, so the single UPDATE stands on
        /// its own unless the caller supplies an ambient transaction.
        /// </summary>
        internal static void UpdateKnowledgebaseArticle(KnowledgebaseSourceType sourceType, string sourceId, KnowledgebaseArticle article,
            string domainName, string userName)
        {
            // The article is located through the source mapping rather than by id. Only Article
            // and the modification fields change; Title and tags are kept.
            var articleId = GetArticleId(sourceType, sourceId);
            // Title is not in the SET list, so it keeps its stored value. The public overload
            // below also sets Title.
            const string sqlQuery = @"UPDATE {0} SET Article=@article, LastModifiedDomain=@lastModifiedDomain, LastModifiedUser=@lastModifiedUser, LastModifiedDateTime=@lastModifiedDateTime WHERE Id=@articleId";

            var queryText = string.Format(sqlQuery, SqlTableNames.selvetro_kb_Article);

            // The connection is opened before the parameters are built. A failure while building
            // them, such as an invalid articleId, still closes the connection through the using
            // block.
            using (var con = new SqlConnection(RenreTroConnectionString))
            {
                con.Open();
                using (var cmd = new SqlCommand(queryText))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = con;

                    cmd.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
                    // When no mapping exists, GetArticleId returns an empty string. SqlGuid cannot
                    // parse that and throws here, so nothing is updated.
                    cmd.Parameters["@articleId"].Value = new SqlGuid(articleId);

                    cmd.Parameters.Add("@article", SqlDbType.VarChar);
                    // The article body goes in from the object unchanged, with no null-to-DBNull
                    // mapping of the kind applied to the title in the insert.
                    cmd.Parameters["@article"].Value = article.article;

                    cmd.Parameters.Add("@lastModifiedDomain", SqlDbType.VarChar);
                    cmd.Parameters["@lastModifiedDomain"].Value = domainName;

                    cmd.Parameters.Add("@lastModifiedUser", SqlDbType.VarChar);
                    cmd.Parameters["@lastModifiedUser"].Value = userName;

                    cmd.Parameters.Add("@lastModifiedDateTime", SqlDbType.DateTime);
                    // The modification time comes from the shared helper, in the same way for
                    // insert and update.
                    cmd.Parameters["@lastModifiedDateTime"].Value = Helper.GetTimeStamp();

                    // The affected-row count is not read. An article id with no matching row
                    // therefore finishes without error and changes nothing.
                    cmd.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #region Query

        /// <summary>
        /// Creates a new article together with its source mapping and, when tags are given, one tag
        /// row. All three are written under one TransactionScope. Nothing here checks whether a
        /// mapping already exists for this source, so calling it twice for the same source creates
        /// two articles and two mappings.
        /// </summary>
        public static void AddKnowledgebaseArticle(KnowledgebaseSourceType sourceType, string sourceId, KnowledgebaseArticle article, NameValueList tags,
            string domainName, string userName)
        {
            // Both inserts and the tag insert open their own connections inside this scope and
            // take part in its transaction. Complete is called last, so a failure in any step,
            // including an unrecognized tag, leaves neither the article nor its mapping behind.
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                // The article id is generated here rather than by the database, so the same value
                // can be used for the mapping row and the tag row inside one transaction.
                var articleId = Guid.NewGuid();

                // Append adds no separator. The table name runs straight into the column list, as
                // in "INSERT INTO table([Id],...)", which SQL Server accepts.
                var sqlQuery = new StringBuilder();
                sqlQuery.Append("INSERT INTO {0}");
                sqlQuery.Append("([Id],[Title],[Article],[LastModifiedDomain],[LastModifiedUser],[LastModifiedDateTime]) ");
                sqlQuery.Append("VALUES ");
                sqlQuery.Append("(@id,@title,@article,@lastModifiedDomain,@lastModifiedUser,@lastModifiedDateTime)");
                // Only the table name is formatted. Every value in the VALUES list is a named
                // parameter bound below.
                var queryText = string.Format(sqlQuery.ToString(), SqlTableNames.selvetro_kb_Article);

                // Each insert uses its own SqlConnection, opened inside the scope. Opening it
                // inside the scope is what enlists it in the ambient transaction. A connection
                // opened before the scope would not take part.
                using (var con = new SqlConnection(RenreTroConnectionString))
                {
                    con.Open();
                    //Insert data into knowledgebase table
                    using (var cmd = new SqlCommand(queryText))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = con;

                        cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                        // The Guid made above is bound directly to the uniqueidentifier parameter,
                        // with no string round trip.
                        cmd.Parameters["@id"].Value = articleId;

                        cmd.Parameters.Add("@title", SqlDbType.VarChar);
                        // A null title is stored as NULL. The title lookup never matches NULL,
                        // because it sends an empty string instead.
                        cmd.Parameters["@title"].Value = (object)article.title ?? DBNull.Value;

                        cmd.Parameters.Add("@article", SqlDbType.VarChar);
                        cmd.Parameters["@article"].Value = article.article;

                        cmd.Parameters.Add("@lastModifiedDomain", SqlDbType.VarChar);
                        cmd.Parameters["@lastModifiedDomain"].Value = domainName;

                        cmd.Parameters.Add("@lastModifiedUser", SqlDbType.VarChar);
                        cmd.Parameters["@lastModifiedUser"].Value = userName;

                        cmd.Parameters.Add("@lastModifiedDateTime", SqlDbType.DateTime);
                        // The same helper supplies the timestamp in every write in this class, so
                        // all modification times come from one source.
                        cmd.Parameters["@lastModifiedDateTime"].Value = Helper.GetTimeStamp();

                        // If the article insert fails, the exception leaves the using blocks and
                        // the scope is disposed without Complete. The mapping and tag inserts
                        // never run.
                        cmd.ExecuteNonQuery();
                    }
                }

                // The builder and queryText are reused for the mapping insert. Only the table name
                // and the column list change.
                sqlQuery = new StringBuilder();
                sqlQuery.Append("INSERT INTO {0} ");
                sqlQuery.Append("([Id],[SourceType],[SourceId],[ArticleId]) ");
                sqlQuery.Append("VALUES ");
                sqlQuery.Append("(@id,@sourceType,@sourceId,@articleId)");
                queryText = string.Format(sqlQuery.ToString(), SqlTableNames.selvetro_kb_SourceMapping);
                // The mapping row gets its own Guid, separate from the article id. Delete finds
                // the row by source type, source id and article id, not by this value.
                var mappingID = Guid.NewGuid();

                using (var con = new SqlConnection(RenreTroConnectionString))
                {
                    con.Open();
                    //Insert data into source mapping table
                    using (var cmd = new SqlCommand(queryText))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = con;

                        cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                        cmd.Parameters["@id"].Value = mappingID;

                        cmd.Parameters.Add("@sourceType", SqlDbType.VarChar);
                        // The enum member name is stored as text. Reads match it either through
                        // sourceType.ToString() or through literals such as 'EventLog', so
                        // renaming an enum member would cut existing rows off from those queries.
                        cmd.Parameters["@sourceType"].Value = sourceType.ToString();

                        cmd.Parameters.Add("@sourceId", SqlDbType.VarChar);
                        // sourceId is bound without null handling here. The tag insert, by
                        // contrast, turns a null source id into an empty string.
                        cmd.Parameters["@sourceId"].Value = sourceId;

                        cmd.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
                        // The same articleId Guid ties this mapping to the article row written
                        // just before.
                        cmd.Parameters["@articleId"].Value = articleId;

                        cmd.ExecuteNonQuery();
                    }
                }

                // Tags are written last, after the article and mapping rows exist, using the same
                // articleId and sourceId.
                InsertKnowledgebaseTags(sourceType, tags, sourceId, articleId);

                // Complete is the last statement in the scope. Any exception thrown earlier skips
                // it, so the whole insert is undone when the scope is disposed.
                scope.Complete();

            }
        }

        /// <summary>
        /// Public edit path: rewrites the article's title and body by id, then either replaces its
        /// tag row or creates one. Both the article and the tags change in the same transaction.
        /// </summary>
        public static void UpdateKnowledgebaseArticle(KnowledgebaseSourceType sourceType, string sourceId, string articleId, KnowledgebaseArticle article, NameValueList tags,
            string domainName, string userName)
        {
            // Both ids are required, since the tag rows and the article row are found through
            // them. A missing id throws before any transaction starts.
            if (string.IsNullOrEmpty(sourceId) || string.IsNullOrEmpty(articleId))
                throw new Exception("Source ID and Article ID must be supplied for Deleting KB Article");

            // The scope covers the article UPDATE, the existence check and the tag write. A
            // failure in any of them leaves the article and its tags as they were.
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                if (string.IsNullOrEmpty(articleId))
                    throw new Exception("Article ID is mandatory for editing");
                // Unlike the internal overload, this one also sets Title, and it finds the article
                // by the given id instead of going through the mapping.
                const string sqlQuery = @"UPDATE {0} SET Article=@article, Title = @title, LastModifiedDomain=@lastModifiedDomain, LastModifiedUser=@lastModifiedUser, LastModifiedDateTime=@lastModifiedDateTime WHERE Id=@articleId";

                var queryText = string.Format(sqlQuery, SqlTableNames.selvetro_kb_Article);

                using (var con = new SqlConnection(RenreTroConnectionString))
                {
                    con.Open();
                    using (var cmd = new SqlCommand(queryText))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = con;

                        cmd.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
                        // articleId has already been checked for null or empty, but it can still
                        // be text that is not a Guid. SqlGuid throws on that, and the scope then
                        // rolls back.
                        cmd.Parameters["@articleId"].Value = new SqlGuid(articleId);

                        // The title is bound as NVarChar here, while the insert binds it as
                        // VarChar.
                        cmd.Parameters.Add("@title", SqlDbType.NVarChar);
                        // As in the insert, a null title is stored as NULL.
                        cmd.Parameters["@title"].Value = (object)article.title ?? DBNull.Value;

                        cmd.Parameters.Add("@article", SqlDbType.VarChar);
                        cmd.Parameters["@article"].Value = article.article;

                        cmd.Parameters.Add("@lastModifiedDomain", SqlDbType.VarChar);
                        cmd.Parameters["@lastModifiedDomain"].Value = domainName;

                        cmd.Parameters.Add("@lastModifiedUser", SqlDbType.VarChar);
                        cmd.Parameters["@lastModifiedUser"].Value = userName;

                        cmd.Parameters.Add("@lastModifiedDateTime", SqlDbType.DateTime);
                        cmd.Parameters["@lastModifiedDateTime"].Value = Helper.GetTimeStamp();

                        // As in the internal overload, an id matching no article row updates
                        // nothing and raises no error. The tag step still runs after it.
                        cmd.ExecuteNonQuery();
                    }
                }

                // An article may have been saved without tags. In that case no tag row exists to
                // update, so one is inserted instead.
                if (IsKnowledgebaseTagsPresent(sourceType, sourceId, articleId))
                {
                    //Update into tags table
                    UpdateKnowledgebaseTags(sourceType, tags, sourceId, articleId);

                }
                else
                {
                    //insert into tags table
                    InsertKnowledgebaseTags(sourceType, tags, sourceId, new Guid(articleId));
                }
                // Complete runs only after the tag step has returned normally, so an unrecognized
                // tag key also undoes the article change.
                scope.Complete();
            }
        }

        /// <summary>
        /// Removes one article along with its tag row and its mapping for the given source type,
        /// all in one transaction. Both ids must be non-empty, and articleId must parse as a Guid.
        /// </summary>
        internal static void DeleteKnowledgebaseArticle(KnowledgebaseSourceType sourceType, string sourceId, string articleId)
        {
            if (string.IsNullOrEmpty(sourceId) || string.IsNullOrEmpty(articleId))
                throw new Exception("Source ID and Article ID must be supplied for Deleting KB Article");

            // One DatabaseManager is used for all three deletes. Each ExecuteNonQuery call gets
            // the connection string, while the scope around them provides the shared transaction.
            var db = new DatabaseManager();
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                //Delete from tags table
                string sqlQuery;
                // Tag rows are deleted first, then the mapping, then the article. Rows that refer
                // to the article are removed before the article itself. An unknown source type
                // throws before anything is deleted.
                switch (sourceType)
                {
                    case KnowledgebaseSourceType.EventLog:
                        sqlQuery = string.Format(@"DELETE FROM {0} WHERE [SourceId] = @sourceId AND [ArticleId] = @articleId", SqlTableNames.selvetro_kb_EventLogTags);
                        break;
                    case KnowledgebaseSourceType.ServiceInstance:
                        sqlQuery = string.Format(@"DELETE FROM {0} WHERE [SourceId] = @sourceId AND [ArticleId] = @articleId", SqlTableNames.selvetro_kb_ServiceInstanceTags);
                        break;
                    case KnowledgebaseSourceType.Throttling:
                        sqlQuery = string.Format(@"DELETE FROM {0} WHERE [SourceId] = @sourceId AND [ArticleId] = @articleId", SqlTableNames.selvetro_kb_ThrottlingTags);
                        break;
                    case KnowledgebaseSourceType.ESBFault:
                        sqlQuery = string.Format(@"DELETE FROM {0} WHERE [SourceId] = @sourceId AND [ArticleId] = @articleId", SqlTableNames.selvetro_kb_ESBPortalTags);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("sourceType");
                }

                // The same command shape serves all four tag tables. Only the table name chosen by
                // the switch differs.
                var cmd = new SqlCommand(sqlQuery);
                cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
                cmd.Parameters["@sourceId"].Value = sourceId;
                cmd.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
                cmd.Parameters["@articleId"].Value = new SqlGuid(articleId);
                // Deleting zero tag rows is not an error, so an article saved without tags is
                // still deleted cleanly.
                db.ExecuteNonQuery(RenreTroConnectionString, cmd);

                //Delete from SourceMap table
                sqlQuery =
                    string.Format(@"DELETE FROM {0} WHERE [SourceType] = @sourceType AND [SourceId] = @sourceId AND ArticleId=@articleId ",
                        SqlTableNames.selvetro_kb_SourceMapping);

                // The mapping delete matches on type, source id and article id together. Other
                // mappings of the same article, under another source id, stay in place.
                var cmd1 = new SqlCommand(sqlQuery);
                cmd1.Parameters.Add("@sourceType", SqlDbType.NVarChar);
                // The mapping delete also filters on SourceType, so a mapping for the same source
                // id under another type is kept.
                cmd1.Parameters["@sourceType"].Value = sourceType;
                cmd1.Parameters.Add("@sourceId", SqlDbType.NVarChar);
                cmd1.Parameters["@sourceId"].Value = sourceId;
                cmd1.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
                cmd1.Parameters["@articleId"].Value = new SqlGuid(articleId);
                // As with the tags, no check is made that a mapping row was actually removed.
                db.ExecuteNonQuery(RenreTroConnectionString, cmd1);
                //Delete from Article table
                sqlQuery = string.Format(@"DELETE FROM {0} WHERE [Id] = @articleId", SqlTableNames.selvetro_kb_Article);

                // The article row is deleted by Id alone, whatever other mapping rows may still
                // name it.
                var cmd2 = new SqlCommand(sqlQuery);
                cmd2.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
                cmd2.Parameters["@articleId"].Value = new SqlGuid(articleId);

                // This runs last, after the rows that refer to the article are gone.
                db.ExecuteNonQuery(RenreTroConnectionString, cmd2);

                // The three deletes count only if Complete is reached. An exception in any of them
                // leaves all three tables unchanged.
                scope.Complete();
            }
        }

        /// <summary>
        /// Deletes many articles of one source type in a single outer transaction. If any pair
        /// fails its checks or its delete, none of the articles in the batch are removed.
        /// </summary>
        internal static void DeleteKnowledgebaseArticlesBulk(KnowledgebaseSourceType sourceType, NameValueList sourceArticleIds)
        {
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                // Each entry holds a source id in PropKey and an article id in PropValue. Every
                // pair goes through the full single-article delete, including its empty-id check.
                foreach (NameValue sourceArticleId in sourceArticleIds)
                {
                    // Each call opens its own scope inside this one. A null list makes the foreach
                    // throw, and an empty list completes without deleting anything.
                    DeleteKnowledgebaseArticle(sourceType, sourceArticleId.PropKey, sourceArticleId.PropValue);
                }
                // Complete is reached only if no delete threw.
                scope.Complete();
            }
        }

       
        private static void InsertKnowledgebaseTags(KnowledgebaseSourceType sourceType, NameValueList tags, string sourceId, Guid articleId)
        {
            // Four separate if blocks follow, not else-if. Since sourceType holds one value, at
            // most one of them sets queryText.
            var queryText = String.Empty;
            var tagValues = new List<string>();
            // A null or empty list skips everything, including the connection. No tag row is
            // written, and the article's later edit goes through the insert path again.
            if (tags != null && tags.Count > 0)
            {
                // Every key has to name a ServiceInstance tag. Keys for another source type, even
                // valid ones, fail the TryParse below and throw.
                if (sourceType == KnowledgebaseSourceType.ServiceInstance)
                {
                    //[Id],[SourceId],[ArticleId],[EnvironmentId],[ServiceName],[ServiceClass],[ServiceStatus],[ApplicationName],[HostName],[Adapter],[URI],[ErrorTextToken]
                    var columns = "[Id],[SourceId],[ArticleId],";
                    // The three fixed placeholders always come first. The tag placeholders added
                    // in the loop follow, in the same order as their columns.
                    var values = "@id,@sourceId,@articleId,";

                    foreach (var tag in tags)
                    {
                        // Enum.TryParse also accepts numeric text. A key such as "99" parses to an
                        // undefined value and reaches the default branch, which throws.
                        KBServiceInstanceTag serviceInstanceTag;
                        // Tag keys are parsed case-insensitively into the enum. An unknown key
                        // throws, which aborts the surrounding transaction so no partial article
                        // is kept. A key repeated in the list would name the same column twice in
                        // the INSERT, which SQL Server rejects.
                        if (!Enum.TryParse(tag.PropKey, true, out serviceInstanceTag))
                            throw new Exception("Provided Service Instance tag is not recognized");
                        // The switch turns the parsed tag into its column name. Adding a tag type
                        // means adding it to the enum, to this switch and to the matching update
                        // and lookup switches.
                        switch (serviceInstanceTag)
                        {
                            case KBServiceInstanceTag.EnvironmentId:
                                columns += "[EnvironmentId],";
                                break;
                            case KBServiceInstanceTag.ServiceName:
                                columns += "[ServiceName],";
                                break;
                            case KBServiceInstanceTag.ServiceClass:
                                columns += "[ServiceClass],";
                                break;
                            case KBServiceInstanceTag.ServiceStatus:
                                columns += "[ServiceStatus],";
                                break;
                            case KBServiceInstanceTag.ApplicationName:
                                columns += "[ApplicationName],";
                                break;
                            case KBServiceInstanceTag.HostName:
                                columns += "[HostName],";
                                break;
                            case KBServiceInstanceTag.Adapter:
                                columns += "[Adapter],";
                                break;
                            case KBServiceInstanceTag.URI:
                                columns += "[URI],";
                                break;
                            case KBServiceInstanceTag.ErrorTextToken:
                                columns += "[ErrorTextToken],";
                                break;
                            default:
                                throw new Exception("Supplied tag name for service instance is not valid");
                        }
                        // The placeholder index is taken before the value is appended, so @tagN
                        // always names tagValues[N]. AddTagParameters relies on this when it binds
                        // them. Example: tags EnvironmentId then HostName give columns
                        // "[Id],[SourceId],[ArticleId],[EnvironmentId],[HostName]" and values
                        // "@id,@sourceId,@articleId,@tag0,@tag1".
                        values += "@tag" + tagValues.Count + ",";
                        tagValues.Add(tag.PropValue);
                    }
                    // Removes the trailing comma that the last appended column left behind.
                    columns = columns.TrimEnd(',');
                    values = values.TrimEnd(',');
                    // Example: tags EnvironmentId and HostName produce "INSERT INTO <table>
                    // ([Id],[SourceId],[ArticleId],[EnvironmentId],[HostName]) VALUES
                    // (@id,@sourceId,@articleId,@tag0,@tag1)".
                    queryText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", SqlTableNames.selvetro_kb_ServiceInstanceTags,
                        columns, values);
                }
                // The event log branch builds the same statement against the event log tag table,
                // with eight possible tag columns.
                if (sourceType == KnowledgebaseSourceType.EventLog)
                {
                    //[Id],[SourceId],[ArticleId],[EnvironmentId],[ComputerName],[Source],[Category],[LogUser],[LogName],[LogType],[MessageTextToken]
                    var columns = "[Id],[SourceId],[ArticleId],";
                    var values = "@id,@sourceId,@articleId,";

                    foreach (var tag in tags)
                    {
                        KBEventLogTag eventLogTag;
                        // Parsing ignores case, so "computername" and "ComputerName" both map to
                        // the [ComputerName] column.
                        if (!Enum.TryParse(tag.PropKey, true, out eventLogTag))
                            throw new Exception("Provided Event Log tag is not recognized");
                        switch (eventLogTag)
                        {
                            case KBEventLogTag.EnvironmentId:
                                columns += "[EnvironmentId],";
                                break;
                            case KBEventLogTag.ComputerName:
                                columns += "[ComputerName],";
                                break;
                            case KBEventLogTag.Source:
                                columns += "[Source],";
                                break;
                            case KBEventLogTag.Category:
                                columns += "[Category],";
                                break;
                            case KBEventLogTag.LogUser:
                                columns += "[LogUser],";
                                break;
                            case KBEventLogTag.LogName:
                                columns += "[LogName],";
                                break;
                            case KBEventLogTag.LogType:
                                columns += "[LogType],";
                                break;
                            case KBEventLogTag.MessageTextToken:
                                columns += "[MessageTextToken],";
                                break;
                            default:
                                throw new Exception("Supplied tag name for event log is not valid");
                        }
                        // Same rule: the placeholder number is taken from tagValues.Count before
                        // the value is added.
                        values += "@tag" + tagValues.Count + ",";
                        tagValues.Add(tag.PropValue);
                    }
                    columns = columns.TrimEnd(',');
                    values = values.TrimEnd(',');
                    queryText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", SqlTableNames.selvetro_kb_EventLogTags,
                        columns, values);
                }

                // ESB fault branch: eleven possible tag columns, written to the ESB portal tag
                // table.
                if (sourceType == KnowledgebaseSourceType.ESBFault)
                {
                    //[Id],[SourceId],[ArticleId],
                    //[EnvironmentId],[ApplicationName],[Category],[Scope],[ServiceName],[ComputerName],[FaultGenerator],[FaultSeverity],[FaultTextToken],[ErrorMessageTextToken],[ErrorType]
                    var columns = "[Id],[SourceId],[ArticleId],";
                    var values = "@id,@sourceId,@articleId,";

                    foreach (var tag in tags)
                    {
                        KBESBPortalTag eSBPortalTag;
                        // A key that fits another source type's tags, such as "HostName", throws
                        // here, because KBESBPortalTag is the enum being parsed.
                        if (!Enum.TryParse(tag.PropKey, true, out eSBPortalTag))
                            throw new Exception("Provided ESB Portal tag is not recognized");
                        switch (eSBPortalTag)
                        {
                            case KBESBPortalTag.EnvironmentId:
                                columns += "[EnvironmentId],";
                                break;
                            case KBESBPortalTag.ApplicationName:
                                columns += "[ApplicationName],";
                                break;
                            case KBESBPortalTag.Category:
                                columns += "[Category],";
                                break;
                            case KBESBPortalTag.Scope:
                                columns += "[Scope],";
                                break;
                            case KBESBPortalTag.ServiceName:
                                columns += "[ServiceName],";
                                break;
                            case KBESBPortalTag.ComputerName:
                                columns += "[ComputerName],";
                                break;
                            case KBESBPortalTag.FaultGenerator:
                                columns += "[FaultGenerator],";
                                break;
                            case KBESBPortalTag.FaultSeverity:
                                columns += "[FaultSeverity],";
                                break;
                            case KBESBPortalTag.FaultTextToken:
                                columns += "[FaultTextToken],";
                                break;
                            case KBESBPortalTag.ErrorMessageTextToken:
                                columns += "[ErrorMessageTextToken],";
                                break;
                            case KBESBPortalTag.ErrorType:
                                columns += "[ErrorType],";
                                break;
                            default:
                                throw new Exception("Supplied tag name for ESB Portal is not valid");
                        }
                        // Placeholder numbering continues from zero for this branch, because
                        // tagValues is empty on entry and only one branch runs.
                        values += "@tag" + tagValues.Count + ",";
                        tagValues.Add(tag.PropValue);
                    }
                    columns = columns.TrimEnd(',');
                    values = values.TrimEnd(',');
                    queryText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", SqlTableNames.selvetro_kb_ESBPortalTags,
                        columns, values);
                }

                // Throttling branch: only EnvironmentId, HostName and ComputerName are accepted.
                // Any other key throws.
                if (sourceType == KnowledgebaseSourceType.Throttling)
                {
                    //[Id],[SourceId],[ArticleId],[EnvironmentId],[HostName],[ComputerName]
                    var columns = "[Id],[SourceId],[ArticleId],";
                    var values = "@id,@sourceId,@articleId,";

                    foreach (var tag in tags)
                    {
                        KBThrottlingTag throttlingTag;
                        if (!Enum.TryParse(tag.PropKey, true, out throttlingTag))
                            throw new Exception("Provided Throttling tag is not recognized");
                        switch (throttlingTag)
                        {
                            case KBThrottlingTag.EnvironmentId:
                                columns += "[EnvironmentId],";
                                break;
                            case KBThrottlingTag.HostName:
                                columns += "[HostName],";
                                break;
                            case KBThrottlingTag.ComputerName:
                                columns += "[ComputerName],";
                                break;
                            default:
                                throw new Exception("Supplied tag name for Throttling is not valid");
                        }
                        // Example: tags HostName then ComputerName give @tag0 for HostName and
                        // @tag1 for ComputerName, and AddTagParameters binds tagValues[0] and
                        // tagValues[1] to those names.
                        values += "@tag" + tagValues.Count + ",";
                        tagValues.Add(tag.PropValue);
                    }
                    columns = columns.TrimEnd(',');
                    values = values.TrimEnd(',');
                    // The same INSERT format as the other branches, with the throttling tag table
                    // as {0}.
                    queryText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", SqlTableNames.selvetro_kb_ThrottlingTags,
                        columns, values);
                }
                // This block sits inside the tags check. With null or empty tags, no tag row is
                // inserted at all, and lookups through the LEFT JOINs then show empty tag fields
                // for the article.
                using (var con = new SqlConnection(RenreTroConnectionString))
                {
                    // Opened inside the caller's TransactionScope, so this insert commits or rolls
                    // back together with the article and mapping inserts.
                    con.Open();
                    using (var cmd = new SqlCommand(queryText))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = con;
                        // All three fixed parameters are added before the tag parameters. Their
                        // names never clash with @tagN.
                        cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                        // Each tag row gets its own new Id. The row is tied to its article through
                        // SourceId plus ArticleId, not through this Id.
                        cmd.Parameters["@id"].Value = Guid.NewGuid();
                        cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
                        // A null source id is stored as an empty string, so the row can still be
                        // found by equality on SourceId.
                        cmd.Parameters["@sourceId"].Value = (object)sourceId ?? string.Empty;
                        cmd.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
                        // The Guid passed in by the caller is bound directly. For the edit path,
                        // it is the Guid parsed from the caller's article id text.
                        cmd.Parameters["@articleId"].Value = articleId;
                        // Binds @tag0 through @tag{n-1} from tagValues. Every placeholder built
                        // above has a bound value.
                        AddTagParameters(cmd, tagValues);
                        // A failure here, such as a column being set twice when a key is repeated,
                        // throws out of the method and rolls back the caller's transaction.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the values in an existing tag row for one source and article pair. It first
        /// clears every tag column, then writes only the tags supplied, so the row ends up holding
        /// exactly the new tag set.
        /// </summary>
        private static void UpdateKnowledgebaseTags(KnowledgebaseSourceType sourceType, NameValueList tags, string sourceId, string articleId)
        {
            // Left empty when tags is null or empty. The clearing step is then skipped along with
            // the rest of the method.
            string queryTextUpdateEventsToNull = string.Empty;
            var queryText = string.Empty;
            var tagValues = new List<string>();

            // With null or empty tags nothing is cleared or written, so the existing tag row stays
            // as it was.
            if (tags != null && tags.Count > 0)
            {
                // Service instance branch. Each supplied tag becomes one "[Column] = @tagN" pair
                // in the SET clause.
                if (sourceType == KnowledgebaseSourceType.ServiceInstance)
                {
                    //[Id],[SourceId],[ArticleId],[EnvironmentId],[ServiceName],[ServiceClass],[ServiceStatus],[ApplicationName],[HostName],[Adapter],[URI],[ErrorTextToken]
                    var columns = string.Empty;
                    // Repeated keys add the same column to the SET clause twice, which SQL Server
                    // rejects, so the transaction rolls back.
                    foreach (var tag in tags)
                    {
                        KBServiceInstanceTag eventLogTag;
                        // Unknown or numeric-only keys throw before any SQL is run, so the tag row
                        // is left untouched.
                        if (!Enum.TryParse(tag.PropKey, true, out eventLogTag))
                            throw new Exception("Provided Service Instance tag is not recognized");
                        switch (eventLogTag)
                        {
                            case KBServiceInstanceTag.EnvironmentId:
                                // Same indexing rule as the insert: the number in @tag{0} is the
                                // position the value will take in tagValues.
                                columns += string.Format("[EnvironmentId] = @tag{0},", tagValues.Count);
                                break;
                            case KBServiceInstanceTag.ServiceName:
                                columns += string.Format("[ServiceName]= @tag{0},", tagValues.Count);
                                break;
                            case KBServiceInstanceTag.ServiceClass:
                                columns += string.Format("[ServiceClass]= @tag{0},", tagValues.Count);
                                break;
                            case KBServiceInstanceTag.ServiceStatus:
                                columns += string.Format("[ServiceStatus]= @tag{0},", tagValues.Count);
                                break;
                            case KBServiceInstanceTag.ApplicationName:
                                columns += string.Format("[ApplicationName] = @tag{0},", tagValues.Count);
                                break;
                            case KBServiceInstanceTag.HostName:
                                columns += string.Format("[HostName] = @tag{0},", tagValues.Count);
                                break;
                            case KBServiceInstanceTag.Adapter:
                                columns += string.Format("[Adapter] = @tag{0},", tagValues.Count);
                                break;
                            case KBServiceInstanceTag.URI:
                                columns += string.Format("[URI] = @tag{0},", tagValues.Count);
                                break;
                            case KBServiceInstanceTag.ErrorTextToken:
                                columns += string.Format("[ErrorTextToken]= @tag{0},", tagValues.Count);
                                break;
                            default:
                                throw new Exception("Supplied tag name for service instance is not valid");
                        }
                        // The value is added after its placeholder has been written, which keeps
                        // @tagN and tagValues[N] in step.
                        tagValues.Add(tag.PropValue);
                    }
                    // The trailing comma has to go, or the SET clause would be invalid SQL.
                    if (columns.EndsWith(","))
                        columns = columns.TrimEnd(',');
                    // Every tag column is listed here, including ones the caller did not supply.
                    // This is what lets the following SET clause act as a full replacement instead
                    // of a partial merge.
                    queryTextUpdateEventsToNull = string.Format("UPDATE {0} SET [EnvironmentId] = NULL, [ServiceName] = NULL,[ServiceClass] = NULL,[ServiceStatus] = NULL,[ApplicationName] = NULL,[HostName] = NULL,[Adapter] = NULL,[URI] = NULL,[ErrorTextToken] = NULL WHERE [SourceId] = @sourceId AND [ArticleId] = @articleId", SqlTableNames.selvetro_kb_ServiceInstanceTags);
                    // Example: tags ServiceName = "S" and URI = "U" give "UPDATE <table> SET
                    // [ServiceName]= @tag0,[URI] = @tag1 WHERE [SourceId] = @sourceId AND
                    // [ArticleId] = @articleId".
                    queryText = string.Format("UPDATE {0} SET {1} WHERE [SourceId] = @sourceId AND [ArticleId] = @articleId", SqlTableNames.selvetro_kb_ServiceInstanceTags,
                        columns);
                }
                // Event log branch. The clearing statement below lists all eight event log tag
                // columns.
                if (sourceType == KnowledgebaseSourceType.EventLog)
                {
                    //[Id],[SourceId],[ArticleId],[EnvironmentId],[ComputerName],[Source],[Category],[LogUser],[LogName],[LogType],[MessageTextToken]
                    var columns = string.Empty;
                    foreach (var tag in tags)
                    {
                        KBEventLogTag eventLogTag;
                        // Same parsing rules as the insert: case is ignored, and undefined or
                        // unknown keys throw.
                        if (!Enum.TryParse(tag.PropKey, true, out eventLogTag))
                            throw new Exception("Provided Event Log tag is not recognized");
                        switch (eventLogTag)
                        {
                            case KBEventLogTag.EnvironmentId:
                                columns += string.Format("[EnvironmentId] = @tag{0},", tagValues.Count);
                                break;
                            case KBEventLogTag.ComputerName:
                                columns += string.Format("[ComputerName] = @tag{0},", tagValues.Count);
                                break;
                            case KBEventLogTag.Source:
                                columns += string.Format("[Source] = @tag{0},", tagValues.Count);
                                break;
                            case KBEventLogTag.Category:
                                columns += string.Format("[Category] = @tag{0},", tagValues.Count);
                                break;
                            case KBEventLogTag.LogUser:
                                columns += string.Format("[LogUser] = @tag{0},", tagValues.Count);
                                break;
                            case KBEventLogTag.LogName:
                                columns += string.Format("[LogName] = @tag{0},", tagValues.Count);
                                break;
                            case KBEventLogTag.LogType:
                                columns += string.Format("[LogType] = @tag{0},", tagValues.Count);
                                break;
                            case KBEventLogTag.MessageTextToken:
                                columns += string.Format("[MessageTextToken] = @tag{0},", tagValues.Count);
                                break;
                            default:
                                throw new Exception("Supplied tag name for event log is not valid");
                        }
                        // Only one branch runs, so the numbering starts at @tag0 here too.
                        tagValues.Add(tag.PropValue);
                    }
                    if (columns.EndsWith(","))
                        columns = columns.TrimEnd(',');
                    // The clearing statement uses the same WHERE clause as the value UPDATE, so
                    // both touch the same row or rows.
                    queryTextUpdateEventsToNull = string.Format("UPDATE {0} SET [EnvironmentId] = NULL, [ComputerName] = NULL, [Source] = NULL, [Category] = NULL, [LogUser] = NULL, [LogName] = NULL, [LogType] = NULL, [MessageTextToken] = NULL WHERE [SourceId] = @sourceId AND [ArticleId] = @articleId", SqlTableNames.selvetro_kb_EventLogTags);
                    queryText = string.Format("UPDATE {0} SET {1} WHERE [SourceId] = @sourceId AND [ArticleId] = @articleId", SqlTableNames.selvetro_kb_EventLogTags,
                        columns);
                }


                // ESB fault branch. Its clearing statement lists all eleven ESB tag columns.
                if (sourceType == KnowledgebaseSourceType.ESBFault)
                {
                    //[Id],[SourceId],[ArticleId],
                    //[EnvironmentId],[ApplicationName],[Category],[Scope],[ServiceName],[ComputerName],[FaultGenerator],[FaultSeverity],[FaultTextToken],[ErrorMessageTextToken],[ErrorType]
                    var columns = string.Empty;
                    foreach (var tag in tags)
                    {
                        KBESBPortalTag eSBPortalTag;
                        if (!Enum.TryParse(tag.PropKey, true, out eSBPortalTag))
                            throw new Exception("Provided ESB Portal tag is not recognized");
                        switch (eSBPortalTag)
                        {
                            case KBESBPortalTag.EnvironmentId:
                                columns += string.Format("[EnvironmentId] = @tag{0},", tagValues.Count);
                                break;
                            case KBESBPortalTag.ApplicationName:
                                columns += string.Format("[ApplicationName] = @tag{0},", tagValues.Count);
                                break;
                            case KBESBPortalTag.Category:
                                columns += string.Format("[Category] = @tag{0},", tagValues.Count);
                                break;
                            case KBESBPortalTag.Scope:
                                columns += string.Format("[Scope] = @tag{0},", tagValues.Count);
                                break;
                            case KBESBPortalTag.ServiceName:
                                columns += string.Format("[ServiceName] = @tag{0},", tagValues.Count);
                                break;
                            case KBESBPortalTag.ComputerName:
                                columns += string.Format("[ComputerName] = @tag{0},", tagValues.Count);
                                break;
                            case KBESBPortalTag.FaultGenerator:
                                columns += string.Format("[FaultGenerator] = @tag{0},", tagValues.Count);
                                break;
                            case KBESBPortalTag.FaultSeverity:
                                columns += string.Format("[FaultSeverity] = @tag{0},", tagValues.Count);
                                break;
                            case KBESBPortalTag.FaultTextToken:
                                columns += string.Format("[FaultTextToken] = @tag{0},", tagValues.Count);
                                break;
                            case KBESBPortalTag.ErrorMessageTextToken:
                                columns += string.Format("[ErrorMessageTextToken] = @tag{0},", tagValues.Count);
                                break;
                            case KBESBPortalTag.ErrorType:
                                columns += string.Format("[ErrorType] = @tag{0},", tagValues.Count);
                                break;
                            default:
                                throw new Exception("Supplied tag name for ESB Portal is not valid");
                        }
                        // Each value is appended after its SET fragment, in the same order as the
                        // loop.
                        tagValues.Add(tag.PropValue);
                    }
                    if (columns.EndsWith(","))
                        columns = columns.TrimEnd(',');
                    // If more than one row shares this source and article pair, both statements
                    // change every one of them, not just the first.
                    queryTextUpdateEventsToNull = string.Format("UPDATE {0} SET [EnvironmentId] = NULL ,[ApplicationName] = NULL ,[Category] = NULL ,[Scope] = NULL ,[ServiceName] = NULL ,[ComputerName] = NULL ,[FaultGenerator] = NULL ,[FaultSeverity] = NULL ,[FaultTextToken] = NULL ,[ErrorMessageTextToken] = NULL ,[ErrorType] = NULL  WHERE [SourceId] = @sourceId AND [ArticleId] = @articleId", SqlTableNames.selvetro_kb_ESBPortalTags);
                    queryText = string.Format("UPDATE {0} SET {1} WHERE [SourceId] = @sourceId AND [ArticleId] = @articleId", SqlTableNames.selvetro_kb_ESBPortalTags,
                        columns);
                }

                // Throttling branch, which clears and sets only the three throttling columns.
                if (sourceType == KnowledgebaseSourceType.Throttling)
                {
                    //[Id],[SourceId],[ArticleId],[EnvironmentId],[HostName],[ComputerName]
                    var columns = string.Empty;
                    foreach (var tag in tags)
                    {
                        KBThrottlingTag throttlingTag;
                        if (!Enum.TryParse(tag.PropKey, true, out throttlingTag))
                            throw new Exception("Provided Throttling tag is not recognized");
                        switch (throttlingTag)
                        {
                            case KBThrottlingTag.EnvironmentId:
                                columns += string.Format("[EnvironmentId] = @tag{0},", tagValues.Count);
                                break;
                            case KBThrottlingTag.HostName:
                                columns += string.Format("[HostName] = @tag{0},", tagValues.Count);
                                break;
                            case KBThrottlingTag.ComputerName:
                                columns += string.Format("[ComputerName] = @tag{0},", tagValues.Count);
                                break;
                            default:
                                throw new Exception("Supplied tag name for Throttling is not valid");
                        }
                        tagValues.Add(tag.PropValue);
                    }
                    if (columns.EndsWith(","))
                        columns = columns.TrimEnd(',');
                    // The three columns cleared here are exactly the three the switch above can
                    // set.
                    queryTextUpdateEventsToNull = string.Format("UPDATE {0} SET [EnvironmentId] = NULL, [HostName] = NULL, [ComputerName] = NULL WHERE [SourceId] = @sourceId AND [ArticleId] = @articleId", SqlTableNames.selvetro_kb_ThrottlingTags);
                    queryText = string.Format("UPDATE {0} SET {1} WHERE [SourceId] = @sourceId AND [ArticleId] = @articleId", SqlTableNames.selvetro_kb_ThrottlingTags,
                        columns);
                }
                // One connection carries both UPDATE statements. Both run in the ambient
                // transaction opened by UpdateKnowledgebaseArticle.
                using (var con = new SqlConnection(RenreTroConnectionString))
                {
                    con.Open();
                    // The clearing UPDATE runs before the value UPDATE, on the same connection and
                    // inside the caller's transaction. Each update therefore replaces the whole
                    // tag set. A tag left out of the new list ends up NULL rather than keeping its
                    // old value. If the two statements were swapped, the clearing step would wipe
                    // the values just written.
                    if (!string.IsNullOrEmpty(queryTextUpdateEventsToNull))
                    {
                        // The clearing command binds only @sourceId and @articleId. The tag values
                        // go to the second command alone.
                        using (var cmd = new SqlCommand(queryTextUpdateEventsToNull))
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.Connection = con;
                            cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
                            // sourceId is bound as given here, while the tag insert and the
                            // existence check replace a null with an empty string.
                            cmd.Parameters["@sourceId"].Value = sourceId;

                            cmd.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
                            cmd.Parameters["@articleId"].Value = new SqlGuid(articleId);

                            cmd.ExecuteNonQuery();
                        }
                    }
                    // This UPDATE writes only the supplied columns. Every other tag column keeps
                    // the NULL set by the clearing step.
                    using (var cmd = new SqlCommand(queryText))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = con;
                        cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
                        cmd.Parameters["@sourceId"].Value = sourceId;

                        cmd.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
                        cmd.Parameters["@articleId"].Value = new SqlGuid(articleId);

                        // The parameter names built in the SET clause are bound here, and they
                        // must match the tagValues order exactly.
                        AddTagParameters(cmd, tagValues);

                        // Zero affected rows raises no error. The caller has already confirmed
                        // through IsKnowledgebaseTagsPresent that a row exists.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        #endregion

        #region Private/Protected Methods

        private static void AddTagParameters(SqlCommand cmd, IList<string> tagValues)
        {
            // Parameters are added in index order. SqlClient binds them by name, so only the names
            // have to match the text.
            for (var index = 0; index < tagValues.Count; index++)
            {
                cmd.Parameters.Add("@tag" + index, SqlDbType.NVarChar);
                // A null tag value is bound as an empty string, not NULL. A tag supplied with no
                // value is stored as "" and compared with = '' in the lookups, so it does not
                // count as an absent tag.
                cmd.Parameters["@tag" + index].Value = (object)tagValues[index] ?? string.Empty;
            }
        }

        /// <summary>
        /// Used to decide between updating and inserting tags. A count above zero means a tag row
        /// exists for this exact source and article pair.
        /// </summary>
        private static bool IsKnowledgebaseTagsPresent(KnowledgebaseSourceType sourceType, string sourceId, string articleId)
        {
            // The filter matches the pair exactly. A tag row for the same article under another
            // source id is not counted.
            var whereSQL = @"WHERE [SourceId]=@sourceId and [ArticleId] = @articleId";
            var sqlQuery = @"SELECT COUNT(*) FROM {0} " + whereSQL;
            // The table is picked by source type to match the table that the insert and update for
            // that type write to.
            switch (sourceType)
            {
                case KnowledgebaseSourceType.ESBFault:
                    sqlQuery = string.Format(sqlQuery, SqlTableNames.selvetro_kb_ESBPortalTags);
                    break;

                case KnowledgebaseSourceType.EventLog:
                    sqlQuery = string.Format(sqlQuery, SqlTableNames.selvetro_kb_EventLogTags);
                    break;
                case KnowledgebaseSourceType.ServiceInstance:
                    sqlQuery = string.Format(sqlQuery, SqlTableNames.selvetro_kb_ServiceInstanceTags);
                    break;
                case KnowledgebaseSourceType.Throttling:
                    sqlQuery = string.Format(sqlQuery, SqlTableNames.selvetro_kb_ThrottlingTags);
                    break;
            }

            // SqlCommand overload of ExecuteScalar, since both ids are bound as parameters.
            var cmd = new SqlCommand(sqlQuery);
            cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
            // A null source id is bound as an empty string, the same value the tag insert stores.
            cmd.Parameters["@sourceId"].Value = (object)sourceId ?? string.Empty;
            cmd.Parameters.Add("@articleId", SqlDbType.UniqueIdentifier);
            // An articleId that is not Guid text throws here. In the edit path that happens inside
            // the scope, so it rolls back the article UPDATE.
            cmd.Parameters["@articleId"].Value = new SqlGuid(articleId);

            var db = new DatabaseManager();
            // COUNT(*) always returns one row. The null checks below only decide what happens if
            // the helper returns nothing.
            var count = db.ExecuteScalar(RenreTroConnectionString, cmd);
            if (count is DBNull || count == null)
            {
                return false;
            }
            if (Convert.ToInt32(count) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds an existing service instance article for a source whose tag row holds exactly the
        /// given tag values. On success, articleId receives the matching row's ArticleId.
        /// </summary>
        private static bool IsServiceInstanceArticlePresent(string sourceId, IEnumerable<NameValue> tags, out string articleId)
        {
            // articleId is set to an empty string before any return, so every path leaves the out
            // value set.
            articleId = string.Empty;
            // A null list returns false at once. An empty list is different: it goes on, and every
            // column becomes IS NULL, so it matches a tag row whose tag columns are all NULL.
            if (tags == null)
                return false;

            var tagValues = new List<string>();
            // This is a template with one "#Name" marker per tag column. A supplied tag turns its
            // marker into "= @tagN", and every marker still left is then turned into "IS NULL". A
            // row matches only if its non-null columns are exactly the supplied tags with equal
            // values. For example, with tags {HostName = "H1"}: "tags.HostName = @tag0", while
            // every other column becomes "IS NULL".
            var sqlQuery = @"tags.ApplicationName #ApplicationName and tags.EnvironmentId #EnvironmentId and tags.Adapter #Adapter and tags.HostName #HostName and tags.ServiceClass #ServiceClass and tags.ServiceName #ServiceName and tags.ServiceStatus #ServiceStatus and tags.URI #URI and tags.ErrorTextToken #ErrorTextToken";
            // Keys are parsed the same way as in the insert, so a list that the insert accepts is
            // also accepted here.
            foreach (var tag in tags)
            {
                KBServiceInstanceTag serviceInstanceTag;
                if (!Enum.TryParse(tag.PropKey, true, out serviceInstanceTag))
                    throw new Exception("Provided Service Instance tag is not recognized");
                switch (serviceInstanceTag)
                {
                    case KBServiceInstanceTag.EnvironmentId:
                        // If a key appears twice, the second Replace finds no marker left, so the
                        // SQL keeps the first value. The second value is still added as a
                        // parameter, which keeps the @tagN numbering in line with tagValues.
                        sqlQuery = sqlQuery.Replace("#EnvironmentId", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBServiceInstanceTag.ServiceName:
                        sqlQuery = sqlQuery.Replace("#ServiceName", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBServiceInstanceTag.ServiceClass:
                        sqlQuery = sqlQuery.Replace("#ServiceClass", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBServiceInstanceTag.ServiceStatus:
                        sqlQuery = sqlQuery.Replace("#ServiceStatus", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBServiceInstanceTag.ApplicationName:
                        sqlQuery = sqlQuery.Replace("#ApplicationName", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBServiceInstanceTag.HostName:
                        sqlQuery = sqlQuery.Replace("#HostName", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBServiceInstanceTag.Adapter:
                        sqlQuery = sqlQuery.Replace("#Adapter", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBServiceInstanceTag.URI:
                        sqlQuery = sqlQuery.Replace("#URI", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBServiceInstanceTag.ErrorTextToken:
                        sqlQuery = sqlQuery.Replace("#ErrorTextToken", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    default:
                        // Reached only for a parsed value outside the listed members, such as a
                        // numeric key like "99". Such a key throws ArgumentOutOfRangeException
                        // rather than the general exception thrown by the insert and update.
                        throw new ArgumentOutOfRangeException();
                }
                // The value is added whether or not the Replace found a marker, so the parameter
                // count always equals the number of tags given.
                tagValues.Add(tag.PropValue);
            }
            // Markers are replaced only after the loop, so that supplied tags are substituted
            // first. Any column the caller did not supply must be NULL for the row to match.
            sqlQuery = sqlQuery.Replace("#EnvironmentId", "IS NULL");
            sqlQuery = sqlQuery.Replace("#ServiceName", "IS NULL");
            sqlQuery = sqlQuery.Replace("#ServiceClass", "IS NULL");
            sqlQuery = sqlQuery.Replace("#ServiceStatus", "IS NULL");
            sqlQuery = sqlQuery.Replace("#ApplicationName", "IS NULL");
            sqlQuery = sqlQuery.Replace("#HostName", "IS NULL");
            sqlQuery = sqlQuery.Replace("#Adapter", "IS NULL");
            sqlQuery = sqlQuery.Replace("#URI", "IS NULL");
            sqlQuery = sqlQuery.Replace("#ErrorTextToken", "IS NULL");

            // Example result for tags {HostName = "H1"}: "select ArticleId from <table> tags where
            // tags.SourceId=@sourceId and (tags.ApplicationName IS NULL and ... tags.HostName =
            // @tag0 and ...)".
            var cmd = new SqlCommand(string.Format("select ArticleId from {0} tags where tags.SourceId=@sourceId and ({1})", SqlTableNames.selvetro_kb_ServiceInstanceTags, sqlQuery));
            cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
            // sourceId is bound without null handling. A null source id gives a parameter with a
            // null value.
            cmd.Parameters["@sourceId"].Value = sourceId;
            // Binds @tag0 onward from the collected values, including any second value for a
            // repeated key, which the SQL then never refers to.
            AddTagParameters(cmd, tagValues);

            var db = new DatabaseManager();
            // The value returned is the ArticleId of the first matching row, or nothing when no
            // row matches.
            var count = db.ExecuteScalar(RenreTroConnectionString, cmd);
            if (count is DBNull || count == null)
            {
                return false;
            }
            // ExecuteScalar yields the first column of the first row. If several tag rows match,
            // only one ArticleId is reported.
            articleId = Convert.ToString(count);
            return true;
        }

        /// <summary>
        /// Event log version of the exact-match lookup. It returns true, with the first matching
        /// ArticleId, when a tag row for the source holds exactly the given event log tags.
        /// </summary>
        private static bool IsEventLogArticlePresent(string sourceId, IEnumerable<NameValue> tags, out string articleId)
        {
            articleId = string.Empty;
            if (tags == null)
                return false;

            // The collected values are bound in order after the loop, as in the other lookups.
            var tagValues = new List<string>();
            // Same placeholder scheme as the service instance lookup, applied to the event log tag
            // columns.
            var sqlQuery = @"tags.ComputerName #ComputerName and tags.EnvironmentId #EnvironmentId and tags.Source #Source and tags.Category #Category and tags.LogUser #LogUser and tags.LogName #LogName and tags.LogType #LogType and tags.MessageTextToken #MessageTextToken";
            foreach (var tag in tags)
            {
                KBEventLogTag eventLogTag;
                // The tag keys must be event log tag names. Keys for any other source type throw
                // here.
                if (!Enum.TryParse(tag.PropKey, true, out eventLogTag))
                    throw new Exception("Provided Event Log tag is not recognized");
                switch (eventLogTag)
                {
                    case KBEventLogTag.EnvironmentId:
                        sqlQuery = sqlQuery.Replace("#EnvironmentId", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBEventLogTag.ComputerName:
                        sqlQuery = sqlQuery.Replace("#ComputerName", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBEventLogTag.Source:
                        // Replace works on plain text. "#Source" matches only its own marker
                        // because no other event-log marker begins with those characters.
                        sqlQuery = sqlQuery.Replace("#Source", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBEventLogTag.Category:
                        sqlQuery = sqlQuery.Replace("#Category", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBEventLogTag.LogUser:
                        sqlQuery = sqlQuery.Replace("#LogUser", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBEventLogTag.LogName:
                        sqlQuery = sqlQuery.Replace("#LogName", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBEventLogTag.LogType:
                        sqlQuery = sqlQuery.Replace("#LogType", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBEventLogTag.MessageTextToken:
                        sqlQuery = sqlQuery.Replace("#MessageTextToken", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                tagValues.Add(tag.PropValue);
            }
            // Every marker not replaced in the loop becomes IS NULL, so a column the caller did
            // not supply must be NULL in the matching row.
            sqlQuery = sqlQuery.Replace("#EnvironmentId", "IS NULL");
            sqlQuery = sqlQuery.Replace("#ComputerName", "IS NULL");
            sqlQuery = sqlQuery.Replace("#Source", "IS NULL");
            sqlQuery = sqlQuery.Replace("#Category", "IS NULL");
            sqlQuery = sqlQuery.Replace("#LogUser", "IS NULL");
            sqlQuery = sqlQuery.Replace("#LogName", "IS NULL");
            sqlQuery = sqlQuery.Replace("#LogType", "IS NULL");
            sqlQuery = sqlQuery.Replace("#MessageTextToken", "IS NULL");

            // The same outer SELECT as the service instance lookup, run against the event log tag
            // table.
            var cmd = new SqlCommand(string.Format("select ArticleId from {0} tags where tags.SourceId=@sourceId and ({1})", SqlTableNames.selvetro_kb_EventLogTags, sqlQuery));
            cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
            cmd.Parameters["@sourceId"].Value = sourceId;
            AddTagParameters(cmd, tagValues);

            var db = new DatabaseManager();
            var count = db.ExecuteScalar(RenreTroConnectionString, cmd);
            if (count is DBNull || count == null)
            {
                return false;
            }
            // The uniqueidentifier comes back as its Guid text, which the id-based methods can
            // parse again.
            articleId = Convert.ToString(count);
            return true;
        }

        /// <summary>
        /// ESB version of the exact-match lookup across the eleven ESB tag columns.
        /// </summary>
        private static bool IsESBPortalArticlePresent(string sourceId, IEnumerable<NameValue> tags, out string articleId)
        {
            articleId = string.Empty;
            if (tags == null)
                return false;

            var tagValues = new List<string>();
            // Same placeholder scheme, applied to the ESB fault tag columns.
            var sqlQuery = @"tags.EnvironmentId #EnvironmentId and tags.ApplicationName #ApplicationName and tags.Category #Category and tags.Scope #Scope and tags.ServiceName #ServiceName and tags.ComputerName #ComputerName and tags.FaultGenerator #FaultGenerator and tags.FaultSeverity #FaultSeverity and tags.FaultTextToken #FaultTextToken and tags.ErrorMessageTextToken #ErrorMessageTextToken and tags.ErrorType #ErrorType";
            // A tag supplied with a null value is bound as an empty string, so it matches a stored
            // "" and never a NULL.
            foreach (var tag in tags)
            {
                KBESBPortalTag eSBPortalTag;
                if (!Enum.TryParse(tag.PropKey, true, out eSBPortalTag))
                    throw new Exception("Provided ESB Portal tag is not recognized");
                switch (eSBPortalTag)
                {
                    case KBESBPortalTag.EnvironmentId:
                        sqlQuery = sqlQuery.Replace("#EnvironmentId", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBESBPortalTag.ApplicationName:
                        sqlQuery = sqlQuery.Replace("#ApplicationName", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBESBPortalTag.Category:
                        sqlQuery = sqlQuery.Replace("#Category", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBESBPortalTag.Scope:
                        sqlQuery = sqlQuery.Replace("#Scope", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBESBPortalTag.ServiceName:
                        sqlQuery = sqlQuery.Replace("#ServiceName", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBESBPortalTag.ComputerName:
                        sqlQuery = sqlQuery.Replace("#ComputerName", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBESBPortalTag.FaultGenerator:
                        sqlQuery = sqlQuery.Replace("#FaultGenerator", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBESBPortalTag.FaultSeverity:
                        sqlQuery = sqlQuery.Replace("#FaultSeverity", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBESBPortalTag.FaultTextToken:
                        sqlQuery = sqlQuery.Replace("#FaultTextToken", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBESBPortalTag.ErrorMessageTextToken:
                        sqlQuery = sqlQuery.Replace("#ErrorMessageTextToken", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBESBPortalTag.ErrorType:
                        sqlQuery = sqlQuery.Replace("#ErrorType", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                tagValues.Add(tag.PropValue);
            }
            // Unfilled ESB markers become IS NULL in a fixed order. The order has no effect on the
            // result because the conditions are joined with and.
            sqlQuery = sqlQuery.Replace("#EnvironmentId", "IS NULL");
            sqlQuery = sqlQuery.Replace("#ApplicationName", "IS NULL");
            sqlQuery = sqlQuery.Replace("#Category", "IS NULL");
            sqlQuery = sqlQuery.Replace("#Scope", "IS NULL");
            sqlQuery = sqlQuery.Replace("#ServiceName", "IS NULL");
            sqlQuery = sqlQuery.Replace("#ComputerName", "IS NULL");
            sqlQuery = sqlQuery.Replace("#FaultGenerator", "IS NULL");
            sqlQuery = sqlQuery.Replace("#FaultSeverity", "IS NULL");
            sqlQuery = sqlQuery.Replace("#FaultTextToken", "IS NULL");
            sqlQuery = sqlQuery.Replace("#ErrorMessageTextToken", "IS NULL");
            sqlQuery = sqlQuery.Replace("#ErrorType", "IS NULL");

            // The same outer SELECT, run against the ESB portal tag table.
            var cmd = new SqlCommand(string.Format("select ArticleId from {0} tags where tags.SourceId=@sourceId and ({1})", SqlTableNames.selvetro_kb_ESBPortalTags, sqlQuery));
            cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
            cmd.Parameters["@sourceId"].Value = sourceId;
            AddTagParameters(cmd, tagValues);

            var db = new DatabaseManager();
            var count = db.ExecuteScalar(RenreTroConnectionString, cmd);
            if (count is DBNull || count == null)
            {
                return false;
            }
            // Only the first matching row's ArticleId is reported, as in the other lookups.
            articleId = Convert.ToString(count);
            return true;
        }


        /// <summary>
        /// Throttling version of the exact-match lookup over EnvironmentId, HostName and
        /// ComputerName.
        /// </summary>
        private static bool IsThrottlingArticlePresent(string sourceId, IEnumerable<NameValue> tags, out string articleId)
        {
            articleId = string.Empty;
            if (tags == null)
                return false;

            var tagValues = new List<string>();
            // Same placeholder scheme, applied to the three throttling tag columns.
            var sqlQuery = @"tags.EnvironmentId #EnvironmentId and tags.HostName #HostName and tags.ComputerName #ComputerName";
            // Example: tags {EnvironmentId = "E1", ComputerName = "C1"} give "tags.EnvironmentId =
            // @tag0 and tags.HostName IS NULL and tags.ComputerName = @tag1".
            foreach (var tag in tags)
            {
                KBThrottlingTag throttlingTag;
                if (!Enum.TryParse(tag.PropKey, true, out throttlingTag))
                    throw new Exception("Provided Throttling tag is not recognized");
                switch (throttlingTag)
                {
                    case KBThrottlingTag.EnvironmentId:
                        sqlQuery = sqlQuery.Replace("#EnvironmentId", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBThrottlingTag.HostName:
                        sqlQuery = sqlQuery.Replace("#HostName", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    case KBThrottlingTag.ComputerName:
                        sqlQuery = sqlQuery.Replace("#ComputerName", string.Format("= @tag{0}", tagValues.Count));
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                tagValues.Add(tag.PropValue);
            }
            // Runs after the loop, so only the markers the caller did not fill are turned into IS
            // NULL.
            sqlQuery = sqlQuery.Replace("#EnvironmentId", "IS NULL");
            sqlQuery = sqlQuery.Replace("#HostName", "IS NULL");
            sqlQuery = sqlQuery.Replace("#ComputerName", "IS NULL");

            // The same outer SELECT, run against the throttling tag table.
            var cmd = new SqlCommand(string.Format("select ArticleId from {0} tags where tags.SourceId=@sourceId and ({1})", SqlTableNames.selvetro_kb_ThrottlingTags, sqlQuery));
            cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
            cmd.Parameters["@sourceId"].Value = sourceId;
            AddTagParameters(cmd, tagValues);

            var db = new DatabaseManager();
            var count = db.ExecuteScalar(RenreTroConnectionString, cmd);
            if (count is DBNull || count == null)
            {
                return false;
            }
            // On a match the out parameter holds the ArticleId text and the method returns true.
            articleId = Convert.ToString(count);
            return true;
        }

        /// <summary>
        /// Returns an empty string when no mapping exists. If several mappings share the type and
        /// source, the first row's ArticleId is returned.
        /// </summary>
        private static string GetArticleId(KnowledgebaseSourceType sourceType, string sourceId)
        {
            const string sqlQuery = @"SELECT ArticleId FROM {0} WHERE SourceType = @sourceType and SourceId=@sourceId";

            // Both filters are bound as parameters. Only the mapping table name is formatted into
            // the text.
            var cmd = new SqlCommand(string.Format(sqlQuery, SqlTableNames.selvetro_kb_SourceMapping));

            cmd.Parameters.Add("@sourceId", SqlDbType.NVarChar);
            cmd.Parameters["@sourceId"].Value = sourceId;
            cmd.Parameters.Add("@sourceType", SqlDbType.NVarChar);
            // The source type is assigned as the enum value itself, not as its ToString text.
            cmd.Parameters["@sourceType"].Value = sourceType;

            var db = new DatabaseManager();
            // ExecuteScalar returns the first column of the first row, so with several matching
            // mappings, which ArticleId is returned depends on the server's row order.
            var article = db.ExecuteScalar(RenreTroConnectionString, cmd);
            if (article is DBNull || article == null)
            {
                return string.Empty;
            }
            // The stored uniqueidentifier is returned as Guid text. Callers pass it on to SqlGuid,
            // which parses it back into the same Guid.
            return Convert.ToString(article);
        }

        #endregion

    }
}
