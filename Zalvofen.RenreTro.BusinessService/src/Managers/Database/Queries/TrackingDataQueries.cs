/*
 * Reads the tracking database with SQL built in code. The constructor asks CommonQueries for the
 * tracking database's server and name, and every query then runs there through DatabaseManager.
 * BuildWhereClause, BuildCondition and BuildComparison turn a filter into a WHERE clause. They map
 * each filter member to a bracketed view column through one of the two column tables and add every
 * value as a numbered parameter on the same SqlCommand. Result rows are copied into entity objects
 * one column at a time with Value, and each value list comes from a SELECT DISTINCT over a single
 * column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Query;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.Queries
{
    /// <summary>
    /// Searches the tracking (DTA) database: tracked service instances (dtav_ServiceFacts), tracked message
    /// events (dtav_MessageFacts) and the value lists of their fields. Filter members are the names of
    /// TrackingServiceInstPropertyName and TrackingMessageEventPropertyName, and the aliases "Start Time" and "End Time" of the
    /// time window that the data monitor adds.
    /// </summary>
    public class TrackingDataQueries
    {
        /// <summary>
        /// Set once in the constructor; every query connects with these two values.
        /// </summary>
        private readonly string trackingDbSQLInstanceName;
        private readonly string trackingDbName;

        /// <summary>
        /// Maps filter members to dtav_ServiceFacts columns. The start and end time aliases point
        /// to the same columns as their property names, so the time window filters the same data. A
        /// member missing from this table is dropped from the WHERE clause.
        /// </summary>
        private static readonly Dictionary<string, string> ServiceInstanceColumns = new Dictionary<string, string>
        {
            { TrackingServiceInstPropertyName.AssemblyName, "[Service/AssemblyName]" },
            { TrackingServiceInstPropertyName.AssemblyVersion, "[Service/AssemblyVersion]" },
            { TrackingServiceInstPropertyName.HostName, "[ServiceInstance/Host]" },
            { TrackingServiceInstPropertyName.ServiceClass, "[Service/Type]" },
            { TrackingServiceInstPropertyName.ServiceName, "[Service/Name]" },
            { TrackingServiceInstPropertyName.State, "[ServiceInstance/State]" },
            { TrackingServiceInstPropertyName.ErrorCode, "[ServiceInstance/ExitCode]" },
            { TrackingServiceInstPropertyName.ErrorDescription, "[ServiceInstance/ErrorInfo]" },
            { TrackingServiceInstPropertyName.ServiceInstanceID, "[ServiceInstance/InstanceID]" },
            { TrackingServiceInstPropertyName.StartTime, "[ServiceInstance/StartTime]" },
            { TrackingServiceInstPropertyName.EndTime, "[ServiceInstance/EndTime]" },
            { TrackingServiceInstPropertyAlias.StartTime, "[ServiceInstance/StartTime]" },
            { TrackingServiceInstPropertyAlias.EndTime, "[ServiceInstance/EndTime]" }
        };

        /// <summary>
        /// Gives the dtav_MessageFacts columns that message event filters can use; the value list
        /// methods take their columns from the same table.
        /// </summary>
        private static readonly Dictionary<string, string> MessageEventColumns = new Dictionary<string, string>
        {
            { TrackingMessageEventPropertyName.CreationTime, "[Event/Timestamp]" },
            { TrackingMessageEventPropertyName.EventType, "[Event/Direction]" },
            { TrackingMessageEventPropertyName.PartyName, "[Event/Party]" },
            { TrackingMessageEventPropertyName.PortName, "[Event/Port]" },
            { TrackingMessageEventPropertyName.SchemaName, "[MessageInstance/SchemaName]" },
            { TrackingMessageEventPropertyName.ServiceInstanceID, "[ServiceInstance/InstanceID]" },
            { TrackingMessageEventPropertyName.URI, "[Event/URL]" }
        };

        public TrackingDataQueries(BizTalkEnvironmentSetting settings)
        {
            // The management database is queried here, so it must be reachable just to create an
            // instance.
            TrackingDb trackingDb = CommonQueries.GetTrackingDbDetails(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
            trackingDbSQLInstanceName = trackingDb.SqlInstanceName;
            trackingDbName = trackingDb.DatabaseName;
        }

        /// <summary>
        /// How many times a service instance has been retried: tracking records one service-fact row for each run of the
        /// instance, so every row after the first is a resumed run.
        /// </summary>
        public int GetServiceInstanceRetryCount(string serviceInstanceId)
        {
            // NOLOCK reads without waiting on writers' locks, so the count can include rows that
            // are still being written.
            SqlCommand command = new SqlCommand("SELECT COUNT(*) FROM [dbo].[dtav_ServiceFacts] WITH (NOLOCK) WHERE [ServiceInstance/InstanceID] = @serviceInstanceId");
            // new Guid throws on an id that is not a GUID, before any query runs.
            command.Parameters.Add("@serviceInstanceId", SqlDbType.UniqueIdentifier).Value = new Guid(serviceInstanceId);
            int runs = Convert.ToInt32(new DatabaseManager().ExecuteScalar(trackingDbSQLInstanceName, trackingDbName, command));
            // One run means no retries, and zero rows are clamped to 0; for example, 3 runs give 2
            // retries.
            return Math.Max(runs - 1, 0);
        }

        private DataTable Query(SqlCommand command)
        {
            // A null result from the database manager becomes an empty table, so callers can
            // always loop over Rows.
            return new DatabaseManager().ExecuteSQLQuery(trackingDbSQLInstanceName, trackingDbName, command) ?? new DataTable();
        }

        private ValueList DistinctValues(string column, string view)
        {
            var valueList = new ValueList();
            // The column and view names are placed in the SQL text because they cannot be
            // parameters. For example, "[Event/Port]" with "dtav_MessageFacts" gives SELECT
            // DISTINCT [Event/Port] AS Value FROM dtav_MessageFacts ... ORDER BY [Event/Port].
            // NULLs are left out, and every value is returned as a string.
            foreach (DataRow row in Query(new SqlCommand(string.Format("SELECT DISTINCT {0} AS Value FROM {1} WITH (NOLOCK) WHERE {0} IS NOT NULL ORDER BY {0}", column, view))).Rows)
            {
                valueList.Add(Convert.ToString(row["Value"]));
            }
            return valueList;
        }

        /// <summary>
        /// The distinct values of one dtav_ServiceFacts column, given as its bracketed name (e.g. "[Service/Name]").
        /// </summary>
        internal ValueList GetTrackedServceInstanceValueList(string column)
        {
            return DistinctValues(column, "dtav_ServiceFacts");
        }

        internal ValueList GetEventTypeValueList()
        {
            // The column comes from MessageEventColumns, so value lists and filters use the same
            // column.
            return DistinctValues(MessageEventColumns[TrackingMessageEventPropertyName.EventType], "dtav_MessageFacts");
        }

        internal ValueList GetSchemaNameValueList()
        {
            return DistinctValues(MessageEventColumns[TrackingMessageEventPropertyName.SchemaName], "dtav_MessageFacts");
        }

        internal ValueList GetPortNameValueList()
        {
            return DistinctValues(MessageEventColumns[TrackingMessageEventPropertyName.PortName], "dtav_MessageFacts");
        }

        internal ValueList GetPartyNameValueList()
        {
            return DistinctValues(MessageEventColumns[TrackingMessageEventPropertyName.PartyName], "dtav_MessageFacts");
        }

        /// <summary>
        /// The tracked (promoted) field names recorded for messages of the schema.
        /// </summary>
        internal PropertyInfoList GetMessageFieldNamesBySchemaName(string schemaName)
        {
            // A schema's field names are those with at least one stored value on a message of that
            // schema; DISTINCT removes repeats across messages.
            var command = new SqlCommand("SELECT DISTINCT fn.strFieldName FROM dta_MessageFieldNames fn WITH (NOLOCK) " +
                                         "JOIN dta_MessageFieldValues fv WITH (NOLOCK) ON fv.nFieldId = fn.nFieldId " +
                                         "JOIN dtav_MessageFacts mf WITH (NOLOCK) ON mf.[MessageInstance/InstanceID] = fv.uidMessageInstanceId " +
                                         "WHERE mf.[MessageInstance/SchemaName] = @schemaName ORDER BY fn.strFieldName");
            command.Parameters.AddWithValue("@schemaName", (object)schemaName ?? DBNull.Value);
            var properties = new PropertyInfoList();
            foreach (DataRow row in Query(command).Rows)
            {
                var name = Convert.ToString(row["strFieldName"]);
                // Every field is offered as a single string value, with its stored name used as
                // both name and alias.
                properties.Add(new PropertyInfo { name = name, alias = name, dataType = PropertyDataType.String, isList = false });
            }
            return properties;
        }

        public TrackingServiceInstances GetAllTrackedServiceInstances(TrackingQueryRequest query, int maxMatches)
        {
            var command = new SqlCommand();
            // The WHERE clause must be built before the command text is set, because building it
            // adds the parameters that the text refers to.
            var where = BuildWhereClause(query.compositeFilter, ServiceInstanceColumns, command);
            // For example, maxMatches 50 and one equality filter on host give SELECT TOP 50 * FROM
            // dtav_ServiceFacts WITH (NOLOCK) WHERE ([ServiceInstance/Host] = @p0) ORDER BY
            // [ServiceInstance/StartTime] DESC.
            command.CommandText = string.Format("SELECT TOP {0} * FROM dtav_ServiceFacts WITH (NOLOCK){1} ORDER BY [ServiceInstance/StartTime] DESC", maxMatches, where);
            var instances = new TrackingServiceInstances();
            foreach (DataRow row in Query(command).Rows)
            {
                // Every field is a string, and a column the view does not return becomes empty.
                instances.Add(new TrackingServiceInstance
                {
                    ServiceName = Value(row, "[Service/Name]"),
                    ServiceID = Value(row, "[Service/ServiceGUID]"),
                    ServiceVersionID = Value(row, "[Service/VersionGUID]"),
                    ServiceClass = Value(row, "[Service/Type]"),
                    ServiceInstanceID = Value(row, "[ServiceInstance/InstanceID]"),
                    State = Value(row, "[ServiceInstance/State]"),
                    ErrorCode = Value(row, "[ServiceInstance/ExitCode]"),
                    ErrorDescription = Value(row, "[ServiceInstance/ErrorInfo]"),
                    HostName = Value(row, "[ServiceInstance/Host]"),
                    StartTime = Value(row, "[ServiceInstance/StartTime]"),
                    EndTime = Value(row, "[ServiceInstance/EndTime]"),
                    Duration = Value(row, "[ServiceInstance/Duration]")
                });
            }
            return instances;
        }

        /// <summary>
        /// The matching message events (at most maxMatches) as TrackingMessageEvents; totalCount is the number of all matches.
        /// </summary>
        public object GetAllTrackedMessageEvents(TrackingQueryRequest query, int maxMatches, out int totalCount)
        {
            // Counting and fetching each get their own command and parameters because a
            // SqlParameter can belong to only one command. Building the clause twice from the same
            // filter gives the same text and parameter names.
            var countCommand = new SqlCommand();
            var countWhere = BuildWhereClause(query.compositeFilter, MessageEventColumns, countCommand);
            countCommand.CommandText = "SELECT COUNT(*) FROM dtav_MessageFacts WITH (NOLOCK)" + countWhere;
            // totalCount ignores maxMatches, so it can be larger than the number of events
            // returned.
            totalCount = Convert.ToInt32(new DatabaseManager().ExecuteScalar(trackingDbSQLInstanceName, trackingDbName, countCommand));

            var command = new SqlCommand();
            var where = BuildWhereClause(query.compositeFilter, MessageEventColumns, command);
            command.CommandText = string.Format("SELECT TOP {0} * FROM dtav_MessageFacts WITH (NOLOCK){1} ORDER BY [Event/Timestamp] DESC", maxMatches, where);
            var events = new TrackingMessageEvents();
            foreach (DataRow row in Query(command).Rows)
            {
                events.Add(new TrackingMessageEvent
                {
                    EventType = Value(row, "[Event/Direction]"),
                    ServiceName = Value(row, "[Service/Name]"),
                    Adapter = Value(row, "[Event/Adapter]"),
                    URI = Value(row, "[Event/URL]"),
                    SchemaName = Value(row, "[MessageInstance/SchemaName]"),
                    PortName = Value(row, "[Event/Port]"),
                    PartCount = Value(row, "[MessageInstance/PartCount]"),
                    Size = Value(row, "[MessageInstance/Size]"),
                    PartyName = Value(row, "[Event/Party]"),
                    ServiceClass = Value(row, "[Service/Type]"),
                    ActivityID = Value(row, "[Event/ActivityID]"),
                    MessageInstanceID = Value(row, "[MessageInstance/InstanceID]"),
                    ServiceInstanceID = Value(row, "[ServiceInstance/InstanceID]"),
                    Timestamp = Value(row, "[Event/Timestamp]")
                });
            }
            return events;
        }

        private static string Value(DataRow row, string column)
        {
            // DataTable column names carry no brackets, so "[Event/Port]" is looked up as
            // "Event/Port". A missing column gives an empty string, and DBNull also converts to an
            // empty string.
            var name = column.Trim('[', ']');
            return row.Table.Columns.Contains(name) ? Convert.ToString(row[name]) : string.Empty;
        }

        /// <summary>
        /// " WHERE ..." for the filter (values as parameters), or an empty string when nothing is filtered.
        /// Members that are not columns of the view are ignored.
        /// </summary>
        private static string BuildWhereClause(CompositeFilter filter, Dictionary<string, string> columns, SqlCommand command)
        {
            var condition = BuildCondition(filter, columns, command);
            return string.IsNullOrEmpty(condition) ? string.Empty : " WHERE " + condition;
        }

        private static string BuildCondition(CompositeFilter filter, Dictionary<string, string> columns, SqlCommand command)
        {
            // A null filter, or one with no usable descriptor, gives an empty string, which
            // BuildWhereClause turns into no WHERE clause at all.
            if (filter == null) return string.Empty;
            var conditions = new List<string>();
            foreach (var descriptor in filter.filterDescriptorCollection ?? new FilterDescriptorCollection())
            {
                string column;
                // A null member, or one not in the column table, is skipped without error.
                if (descriptor.member != null && columns.TryGetValue(descriptor.member, out column))
                {
                    conditions.Add(BuildComparison(column, descriptor, command));
                }
            }
            foreach (var child in filter.compositeFilterCollection ?? new CompositeFilterCollection())
            {
                // Children recurse with the same command, so parameter numbers keep counting up
                // across the whole tree; a child that yields no condition adds nothing.
                var childCondition = BuildCondition(child, columns, command);
                if (!string.IsNullOrEmpty(childCondition)) conditions.Add(childCondition);
            }
            if (conditions.Count == 0) return string.Empty;
            // Any operator other than Or joins the conditions with AND. Each group is wrapped in
            // parentheses so nesting keeps its precedence; an Or parent with two descriptors and
            // one And child gives (a OR b OR (c AND d)).
            var logicalOperator = filter.compositeFilterLogicalOperator == CompositeFilterLogicalOperator.Or ? " OR " : " AND ";
            return "(" + string.Join(logicalOperator, conditions) + ")";
        }

        private static string BuildComparison(string column, FilterDescriptor descriptor, SqlCommand command)
        {
            // Parameter names come from the current parameter count, so they are unique within the
            // command: the first comparison uses @p0 and the next @p1.
            string parameter = "@p" + command.Parameters.Count;
            switch (descriptor.filterOperator)
            {
                // Null tests add no parameter, so the name reserved above goes unused and the next
                // comparison takes that number.
                case FilterOperator.IsNull:
                    return column + " IS NULL";
                case FilterOperator.IsNotNull:
                    return column + " IS NOT NULL";
                case FilterOperator.IsContainedIn:
                    var names = new List<string>();
                    // Each comma-separated item becomes its own trimmed parameter. For example,
                    // "A, B" with two parameters already present gives IN (@p2,@p3), and a null
                    // value gives a single empty-string item.
                    foreach (var item in (descriptor.value ?? string.Empty).Split(','))
                    {
                        var name = "@p" + command.Parameters.Count;
                        command.Parameters.AddWithValue(name, item.Trim());
                        names.Add(name);
                    }
                    return column + " IN (" + string.Join(",", names) + ")";
            }

            // A null value is compared as an empty string.
            string value = descriptor.value ?? string.Empty;
            string comparison;
            switch (descriptor.filterOperator)
            {
                case FilterOperator.IsLessThan: comparison = " < "; break;
                case FilterOperator.IsLessThanOrEqualTo: comparison = " <= "; break;
                case FilterOperator.IsNotEqualTo: comparison = " <> "; break;
                case FilterOperator.IsGreaterThanOrEqualTo: comparison = " >= "; break;
                case FilterOperator.IsGreaterThan: comparison = " > "; break;
                // The wildcards are added to the parameter value, not to the SQL text, so the
                // column is compared with LIKE against "value%".
                case FilterOperator.StartsWith: comparison = " LIKE "; value = value + "%"; break;
                case FilterOperator.EndsWith: comparison = " LIKE "; value = "%" + value; break;
                case FilterOperator.Contains: comparison = " LIKE "; value = "%" + value + "%"; break;
                case FilterOperator.DoesNotContain: comparison = " NOT LIKE "; value = "%" + value + "%"; break;
                // Equality, and any operator not listed above, compare with =.
                default: comparison = " = "; break;
            }
            // AddWithValue sends the value as a string, so date or number columns are compared
            // against text that the database must convert.
            command.Parameters.AddWithValue(parameter, value);
            return column + comparison + parameter;
        }
    }
}
