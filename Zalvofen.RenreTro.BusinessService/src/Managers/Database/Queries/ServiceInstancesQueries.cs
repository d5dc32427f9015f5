/*
 * Reads service instances from every message box database of the group by calling the
 * ops_OperateOnInstances stored procedure once per database. GetAllServiceInstances and
 * GetAllServiceInstancesForGroupByResult both follow the same steps. They load the service and
 * class name lists once, build the procedure parameters from the query filter with
 * GetParametersForServiceInstances, turn those parameters into a command with GetSqlCommand, and
 * map each returned row with MapServiceInstance. The first method merges all rows into one list.
 * The second writes one XML summary per database, with a record per group. Both the parameter
 * builder and the row mapper use the name lists: the builder turns a service name filter into an
 * id, and the mapper turns ids in each row back into names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Wmi;
using Zalvofen.RenreTro.BusinessService.Query;
using Zalvofen.RenreTro.BusinessService.Utility;
using ServiceClass = Zalvofen.RenreTro.BusinessService.Query.ServiceClass;
using ServiceInstanceStatus = Zalvofen.RenreTro.BusinessService.Query.ServiceInstanceStatus;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.Queries
{
    /// <summary>
    /// Service instances of every message box of the group, read with the message box procedure
    /// ops_OperateOnInstances (operation 0, load), whose parameters are taken from the query's
    /// filter descriptors (GetParametersForServiceInstances). Results of all message boxes are
    /// merged, newest first, and cut to maxMatches.
    /// </summary>
    public class ServiceInstancesQueries
    {
        /// <summary>
        /// Used as the id and alias of the count column in the group-by XML, and as the attribute
        /// name that holds each record's count.
        /// </summary>
        private const string CountColumn = "Count";

        /// <summary>
        /// Connection settings of the group and the only state of the class; used to find the
        /// message boxes and to build CommonQueries.
        /// </summary>
        private readonly BizTalkEnvironmentSetting settings;

        public ServiceInstancesQueries(BizTalkEnvironmentSetting settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// Each message box can return up to maxMatches rows. With three message boxes and
        /// maxMatches 100, up to 300 instances are collected before the merge keeps the 100 newest.
        /// </summary>
        public ServiceInstances GetAllServiceInstances(QueryRequest query, int maxMatches)
        {
            MessageBoxDatabases msgBoxDbs = BizTalkGeneral.GetAllMsgboxDatabasesInfo(settings);
            var commonQueries = new CommonQueries(settings);
            // Loaded once before the loop and reused for every message box. The parameter builder
            // uses it to turn a service name filter into an id, and the mapper uses it to name
            // each row's service.
            Dictionary<Guid, string> serviceNames = LoadServiceNames(commonQueries);
            Dictionary<Guid, string> serviceClassNames = commonQueries.LoadServiceClassNames();

            var serviceInstances = new List<EntityObjects.ServiceInstance>();
            foreach (MessageBoxDatabase msgBoxDb in msgBoxDbs)
            {
                // Rebuilt for every message box because the two flags below differ per database. A
                // malformed GUID, date or pending operation in the filter throws here, before the
                // first query runs.
                ops_OperateOnInstancesParameter parameter = GetParametersForServiceInstances(query.queryType, query.compositeFilter, serviceNames, maxMatches);
                // Tells the procedure whether the group has more than one message box; it must be
                // set on every pass because the parameter object is new each time.
                parameter.multiMessageBox = msgBoxDbs.Count > 1 ? 1 : 0;
                parameter.isMasterMsgBox = msgBoxDb.isMaster ? 1 : 0;
                // A new DatabaseManager is made for each message box; the server and database of
                // this message box decide where the command runs.
                DataTable dt = new DatabaseManager().ExecuteSQLQuery(msgBoxDb.sqlInstanceName, msgBoxDb.name, GetSqlCommand(parameter));
                foreach (DataRow row in dt.Rows)
                {
                    serviceInstances.Add(MapServiceInstance(row, msgBoxDb, serviceNames, serviceClassNames));
                }
            }

            var result = new ServiceInstances();
            // Sorting by CreationTime descending and then cutting to maxMatches keeps the overall
            // limit, even though every database could return maxMatches rows of its own.
            result.AddRange(serviceInstances.OrderByDescending(si => si.CreationTime).Take(maxMatches));
            return result;
        }

        /// <summary>
        /// One summary per message box: root/columns/column[@id, @ColumnAlias] for each grouping and
        /// the count, and root/records/record with one attribute per column id (the application
        /// column's id is ApplicationName, the count's Count).
        /// </summary>
        internal List<XElement> GetAllServiceInstancesForGroupByResult(QueryRequest query, int maxMatches)
        {
            MessageBoxDatabases msgBoxDbs = BizTalkGeneral.GetAllMsgboxDatabasesInfo(settings);
            var commonQueries = new CommonQueries(settings);
            Dictionary<Guid, string> serviceNames = LoadServiceNames(commonQueries);
            Dictionary<Guid, string> serviceClassNames = commonQueries.LoadServiceClassNames();
            // The grouping choices are the values of the GroupResultsBy descriptors, with
            // duplicates removed and kept in the order first given; that order fixes the column
            // and attribute order of the XML.
            List<string> groupings = query.compositeFilter.filterDescriptorCollection.Where(fd => fd.member == PropertyAliases.GroupResultsBy).Select(fd => fd.value).Distinct().ToList();

            var results = new List<XElement>();
            foreach (MessageBoxDatabase msgBoxDb in msgBoxDbs)
            {
                ops_OperateOnInstancesParameter parameter = GetParametersForServiceInstances(query.queryType, query.compositeFilter, serviceNames, maxMatches);
                parameter.multiMessageBox = msgBoxDbs.Count > 1 ? 1 : 0;
                parameter.isMasterMsgBox = msgBoxDb.isMaster ? 1 : 0;
                // Groups with at least one instance are returned. The grouping bits come from the
                // same GroupResultsBy descriptors, through GetParametersForServiceInstances.
                parameter.groupingMinCount = 1;
                DataTable dt = new DatabaseManager().ExecuteSQLQuery(msgBoxDb.sqlInstanceName, msgBoxDb.name, GetSqlCommand(parameter));

                // The column list is rebuilt for every message box, so each root element stands on
                // its own. A grouping written as "Error Code" gets the id "ErrorCode", and the
                // count column always comes last.
                var columns = new XElement("columns", groupings.Select(g => new XElement("column", new XAttribute("id", GroupColumnId(g)), new XAttribute("ColumnAlias", g))));
                columns.Add(new XElement("column", new XAttribute("id", CountColumn), new XAttribute("ColumnAlias", CountColumn)));
                var records = new XElement("records");
                foreach (DataRow row in dt.Rows)
                {
                    // Each grouped row is mapped like an ordinary instance, so the ids in the row
                    // become the same names that the flat list shows.
                    EntityObjects.ServiceInstance instance = MapServiceInstance(row, msgBoxDb, serviceNames, serviceClassNames);
                    // A grouping with no value for this row, or one that GroupValue does not know,
                    // is written as an empty attribute rather than left out, so every record has
                    // every column.
                    var record = new XElement("record", groupings.Select(g => new XAttribute(GroupColumnId(g), GroupValue(g, instance) ?? string.Empty)));
                    // nCount is the size of the group. A row without it counts as 0, and the
                    // number is formatted with the invariant culture.
                    record.Add(new XAttribute(CountColumn, Convert.ToString(Column(row, "nCount") ?? 0, CultureInfo.InvariantCulture)));
                    records.Add(record);
                }
                // One root is added per message box. Counts for the same group in different
                // databases stay in separate records and are never summed here.
                results.Add(new XElement("root", columns, records));
            }
            return results;
        }

        /// <summary>
        /// The ops_OperateOnInstances parameters for a query. The query type sets the default status
        /// (running or suspended states); each descriptor then sets its own value and operator, a
        /// later descriptor for the same member replacing an earlier one. Status and service class
        /// are bit sets compared with the bitwise-AND operator ("not equal" sends the complement
        /// set); dates give the from/until bounds of the creation or suspension time; the service
        /// name is sent as the id of the first service whose name contains it, or an id matching
        /// nothing; each group-by choice adds its grouping bit.
        /// </summary>
        internal static ops_OperateOnInstancesParameter GetParametersForServiceInstances(QueryType queryType, CompositeFilter filter, IDictionary<Guid, string> serviceNames, int maxMatches)
        {
            // maxMatches is the only value set for every query. All other fields keep the type's
            // defaults unless the query type or a descriptor sets them.
            var parameter = new ops_OperateOnInstancesParameter { maxMatches = maxMatches };
            // Query types other than running or suspended leave status at its default, so only a
            // status descriptor restricts it.
            if (queryType == QueryType.RunningServiceInstances)
            {
                parameter.status = (int)CommonQueries.ConvertServiceInstanceStatusConstantToEnum(ServiceInstanceStatusConstants.AllRunning);
                parameter.statusOperator = (int)Operator.BitWiseAND;
            }
            else if (queryType == QueryType.SuspendedServiceInstances)
            {
                parameter.status = (int)CommonQueries.ConvertServiceInstanceStatusConstantToEnum(ServiceInstanceStatusConstants.AllSuspended);
                parameter.statusOperator = (int)Operator.BitWiseAND;
            }

            // With no descriptors, only the query type's status and the limit are sent.
            if (filter == null || filter.filterDescriptorCollection == null)
            {
                return parameter;
            }

            // Descriptors are applied in order, and a member that matches no branch is skipped
            // without error.
            foreach (FilterDescriptor desc in filter.filterDescriptorCollection)
            {
                if (desc.member == PropertyAliases.ServiceInstanceID)
                {
                    // new Guid throws a FormatException when the value is not a GUID.
                    parameter.instanceId = new Guid(desc.value);
                }
                else if (desc.member == PropertyAliases.Application)
                {
                    parameter.applicationName = desc.value;
                    parameter.applicationOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.HostName)
                {
                    parameter.hostName = desc.value;
                    parameter.hostOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.ServiceClass)
                {
                    // The operator sent is always bitwise-AND, whatever the descriptor's operator
                    // is; only IsNotEqualTo changes which bits are sent.
                    parameter.serviceClass = (int)(desc.filterOperator == FilterOperator.IsNotEqualTo
                        ? CommonQueries.ConvertServiceClassNotEqualsConstantToEnum(desc.value)
                        : CommonQueries.ConvertServiceClassConstantToEnum(desc.value));
                    parameter.serviceClassOperator = (int)Operator.BitWiseAND;
                }
                else if (desc.member == PropertyAliases.InstanceStatus)
                {
                    // Replaces the default status that the query type set above, so a status
                    // descriptor can change which states a running or suspended query searches.
                    parameter.status = (int)(desc.filterOperator == FilterOperator.IsNotEqualTo
                        ? CommonQueries.ConvertServiceInstanceStatusNotEqualsConstantToEnum(desc.value)
                        : CommonQueries.ConvertServiceInstanceStatusConstantToEnum(desc.value));
                    parameter.statusOperator = (int)Operator.BitWiseAND;
                }
                else if (desc.member == PropertyAliases.ServiceName)
                {
                    // Contains is a case-sensitive ordinal substring test, so "Order" matches
                    // "Ns.OrderProcess" but not "ns.orderprocess". When several services match,
                    // the first in the dictionary's enumeration order is used and the others are
                    // not searched.
                    var matchedNames = serviceNames.Where(c => c.Value.Contains(desc.value)).Select(c => c.Key).ToList();
                    parameter.serviceType = matchedNames.Any() ? matchedNames.First() : new Guid("11111111-1111-1111-1111-111111111111");
                    parameter.serviceTypeOpeartor = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.ServiceTypeID)
                {
                    // Sets the same field as the service name filter, so whichever of the two
                    // descriptors comes later wins.
                    parameter.serviceType = new Guid(desc.value);
                    parameter.serviceTypeOpeartor = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.PendingOperations)
                {
                    // Enum.Parse accepts a member name or a numeric string, matches names
                    // case-sensitively and throws on anything else.
                    parameter.pendingOperation = (int)(PendingOperation)Enum.Parse(typeof(PendingOperation), desc.value);
                    parameter.pendingOperationOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.CreationTime)
                {
                    // Only >= sets the lower bound; every other operator, equality included, sets
                    // the upper bound. A >= descriptor and a <= descriptor together give a range.
                    if (CommonQueries.ConvertDateTimeOperator(desc.filterOperator) == ">=")
                        parameter.startFrom = DateTime.Parse(desc.value, CultureInfo.InvariantCulture);
                    else
                        parameter.startUntil = DateTime.Parse(desc.value, CultureInfo.InvariantCulture);
                }
                else if (desc.member == PropertyAliases.SuspensionTime)
                {
                    // The suspension window is split into its lower and upper bound the same way
                    // as the creation window.
                    if (CommonQueries.ConvertDateTimeOperator(desc.filterOperator) == ">=")
                        parameter.startSuspend = DateTime.Parse(desc.value, CultureInfo.InvariantCulture);
                    else
                        parameter.endSuspend = DateTime.Parse(desc.value, CultureInfo.InvariantCulture);
                }
                else if (desc.member == PropertyAliases.ErrorCode)
                {
                    parameter.errorCode = desc.value;
                    parameter.errorCodeOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.ErrorDescription)
                {
                    parameter.errorDescription = desc.value;
                    parameter.errorDescriptionOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.URI)
                {
                    parameter.uri = desc.value;
                    parameter.uriOpeartor = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.ErrorAdapter)
                {
                    parameter.adapter = desc.value;
                    parameter.adapterOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                }
                else if (desc.member == PropertyAliases.GroupResultsBy)
                {
                    // OR-ing lets several group-by choices combine into one bit mask. Suspended
                    // queries convert the choices with their own converter, and all other query
                    // types use the general one.
                    parameter.groupingCriteria |= queryType == QueryType.SuspendedServiceInstances
                        ? (int)CommonQueries.ConvertSuspendedServiceInstanceGroupByResultToEnum(desc.value)
                        : (int)CommonQueries.ConvertServiceInstanceGroupByResultToEnum(desc.value);
                }
            }

            return parameter;
        }

        /// <summary>
        /// Merges three name lists: orchestrations, send ports and receive ports. An id found in
        /// more than one list keeps the name from the earliest list in that order, where
        /// ToDictionary alone would throw on the duplicate key.
        /// </summary>
        internal static Dictionary<Guid, string> LoadServiceNames(CommonQueries commonQueries)
        {
            return new List<Dictionary<Guid, string>>
                {
                    commonQueries.ops_LoadOrchestrationServiceNames(),
                    commonQueries.ops_LoadSendPortServiceNames(),
                    commonQueries.ops_LoadReceivePortServiceNames()
                }.SelectMany(dict => dict)
                .GroupBy(pair => pair.Key)
                .ToDictionary(group => group.Key, group => group.First().Value);
        }

        /// <summary>
        /// Every procedure parameter is sent on every call. String filters left null go as NULL and
        /// dates go through DateOrNull, while ids, numbers and operators go as they are, defaults
        /// included.
        /// </summary>
        private static SqlCommand GetSqlCommand(ops_OperateOnInstancesParameter parameter)
        {
            // No connection is set here; ExecuteSQLQuery is given the server and database to run
            // the command against.
            SqlCommand cmd = new SqlCommand("ops_OperateOnInstances") { CommandType = CommandType.StoredProcedure };
            cmd.Parameters.AddWithValue("@snOperation", parameter.operation);
            cmd.Parameters.AddWithValue("@fMultiMessagebox", parameter.multiMessageBox);
            cmd.Parameters.AddWithValue("@uidInstanceID", parameter.instanceId);
            cmd.Parameters.AddWithValue("@nvcApplication", (object)parameter.applicationName ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@snApplicationOperator", parameter.applicationOperator);
            cmd.Parameters.AddWithValue("@nvcHost", (object)parameter.hostName ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@snHostOperator", parameter.hostOperator);
            cmd.Parameters.AddWithValue("@nServiceClass", parameter.serviceClass);
            cmd.Parameters.AddWithValue("@snServiceClassOperator", parameter.serviceClassOperator);
            cmd.Parameters.AddWithValue("@uidServiceType", parameter.serviceType);
            cmd.Parameters.AddWithValue("@snServiceTypeOperator", parameter.serviceTypeOpeartor);
            cmd.Parameters.AddWithValue("@nStatus", parameter.status);
            cmd.Parameters.AddWithValue("@snStatusOperator", parameter.statusOperator);
            cmd.Parameters.AddWithValue("@nPendingOperation", parameter.pendingOperation);
            cmd.Parameters.AddWithValue("@snPendingOperationOperator", parameter.pendingOperationOperator);
            cmd.Parameters.AddWithValue("@dtPendingOperationTimeFrom", DateOrNull(parameter.pendingOperationTimeFrom));
            cmd.Parameters.AddWithValue("@dtPendingOperationTimeUntil", DateOrNull(parameter.pendingOperationTimeUntil));
            cmd.Parameters.AddWithValue("@dtStartFrom", DateOrNull(parameter.startFrom));
            cmd.Parameters.AddWithValue("@dtStartUntil", DateOrNull(parameter.startUntil));
            cmd.Parameters.AddWithValue("@nvcErrorCode", (object)parameter.errorCode ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@snErrorCodeOperator", parameter.errorCodeOperator);
            cmd.Parameters.AddWithValue("@nvcErrorDescription", (object)parameter.errorDescription ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@snErrorDescriptionOperator", parameter.errorDescriptionOperator);
            cmd.Parameters.AddWithValue("@nvcURI", (object)parameter.uri ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@snURIOperator", parameter.uriOpeartor);
            cmd.Parameters.AddWithValue("@dtStartSuspend", DateOrNull(parameter.startSuspend));
            cmd.Parameters.AddWithValue("@dtEndSuspend", DateOrNull(parameter.endSuspend));
            cmd.Parameters.AddWithValue("@nvcAdapter", (object)parameter.adapter ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@snAdapterOperator", parameter.adapterOperator);
            cmd.Parameters.AddWithValue("@nGroupingCriteria", parameter.groupingCriteria);
            cmd.Parameters.AddWithValue("@nGroupingMinCount", parameter.groupingMinCount);
            cmd.Parameters.AddWithValue("@nMaxMatches", parameter.maxMatches);
            cmd.Parameters.AddWithValue("@uidAccessorID", parameter.accessorGuid);
            cmd.Parameters.AddWithValue("@fIsMasterMsgBox", parameter.isMasterMsgBox);
            return cmd;
        }

        // An unset date (DateTime.MinValue) is sent as NULL: SQL datetime cannot hold it.
        internal static object DateOrNull(DateTime value)
        {
            return value == default(DateTime) ? (object)DBNull.Value : value;
        }

        internal static object Column(DataRow row, string name)
        {
            // Returns null both when the result set has no such column and when its value is
            // DBNull, so callers treat a missing column and a SQL NULL alike. For example, a load
            // result without nCount gives null, which the group-by code turns into 0.
            return row.Table.Columns.IndexOf(name) >= 0 && row[name] != DBNull.Value ? row[name] : null;
        }

        /// <summary>
        /// One row of the message box into a service instance: service and class names from the
        /// management database's lists; an instance without an application gets the
        /// "&lt;Name is not available&gt;" name that the access filter keeps visible.
        /// </summary>
        private static EntityObjects.ServiceInstance MapServiceInstance(DataRow row, MessageBoxDatabase msgBoxDb, IDictionary<Guid, string> serviceNames, IDictionary<Guid, string> serviceClassNames)
        {
            // Convert.ToString of null gives an empty string, so a missing or NULL text column
            // becomes "" rather than null. Dates that are missing fall back to
            // Helper.GetBaseUTCDateTimeString().
            var instance = new EntityObjects.ServiceInstance
            {
                MsgBoxServer = msgBoxDb.sqlInstanceName,
                MsgBoxDB = msgBoxDb.name,
                ServiceInstanceID = Convert.ToString(Column(row, "uidInstanceID")),
                ServiceTypeID = Convert.ToString(Column(row, "uidServiceID")),
                ServiceClassID = Convert.ToString(Column(row, "uidClassID")),
                Application = Convert.ToString(Column(row, "nvcModuleName") ?? "<Name is not available>"),
                HostName = Convert.ToString(Column(row, "nvcApplicationName")),
                ProcessingServer = Convert.ToString(Column(row, "nvcProcessingServer")),
                ErrorProcessingServer = Convert.ToString(Column(row, "nvcErrorProcessingServer")),
                ErrorCode = Convert.ToString(Column(row, "nvcErrorID")),
                ErrorDescription = Convert.ToString(Column(row, "nvcErrorDescription")),
                Adapter = Convert.ToString(Column(row, "nvcAdapter")),
                URI = Convert.ToString(Column(row, "nvcURI")),
                CreationTime = Column(row, "dtCreated") != null ? Helper.ConvertToUTCDateTimeString(Column(row, "dtCreated")) : Helper.GetBaseUTCDateTimeString(),
                SuspendedTime = Column(row, "dtSuspendTimeStamp") != null ? Helper.ConvertToUTCDateTimeString(Column(row, "dtSuspendTimeStamp")) : Helper.GetBaseUTCDateTimeString(),
                PendingJobSubmitTime = Column(row, "dtPendingOperationTimeStamp") != null ? Helper.ConvertToUTCDateTimeString(Column(row, "dtPendingOperationTimeStamp")) : Helper.GetBaseUTCDateTimeString()
            };

            Guid id;
            // An id that is not a GUID, or is not in the list, gives "NA". When grouping by
            // service name, all such services therefore fall into one "NA" group.
            instance.ServiceName = Guid.TryParse(instance.ServiceTypeID, out id) && serviceNames.ContainsKey(id) ? serviceNames[id] : "NA";
            instance.ServiceClass = Guid.TryParse(instance.ServiceClassID, out id) && serviceClassNames.ContainsKey(id) ? serviceClassNames[id] : "NA";

            // Without nState, the status and its display text keep their defaults.
            if (Column(row, "nState") != null)
            {
                // The raw state number is cast straight to the enum, so a number with no enum
                // member is still passed to both converters.
                var status = (ServiceInstanceStatus)Convert.ToInt32(Column(row, "nState"));
                instance.ServiceInstanceStatus = CommonQueries.ConvertServiceInstanceStatusEnumToDisplayEnum(status);
                instance.StatusDisplayText = CommonQueries.ConvertServiceInstanceStatusEnumToString(status);
            }

            if (Column(row, "nPendingOperation") != null)
            {
                // The pending job is shown as the enum member's name; a number with no member
                // prints as its digits.
                instance.PendingJob = ((PendingOperation)Convert.ToInt32(Column(row, "nPendingOperation"))).ToString();
            }
            return instance;
        }

        private static string GroupColumnId(string grouping)
        {
            // Spaces are not allowed in XML attribute names, so the alias is stripped of them; the
            // application grouping always gets the fixed id ApplicationName.
            return grouping == PropertyAliases.Application ? "ApplicationName" : grouping.Replace(" ", string.Empty);
        }

        /// <summary>
        /// The value of a grouping as it is written in a filter, so that a group can become a filter.
        /// </summary>
        private static string GroupValue(string grouping, EntityObjects.ServiceInstance instance)
        {
            // Status uses its display text, and service name and class use the names resolved by
            // MapServiceInstance rather than raw ids.
            if (grouping == PropertyAliases.Application) return instance.Application;
            if (grouping == PropertyAliases.HostName) return instance.HostName;
            if (grouping == PropertyAliases.ServiceClass) return instance.ServiceClass;
            if (grouping == PropertyAliases.ServiceName) return instance.ServiceName;
            if (grouping == PropertyAliases.InstanceStatus) return instance.StatusDisplayText;
            if (grouping == PropertyAliases.PendingOperations) return instance.PendingJob;
            if (grouping == PropertyAliases.ErrorCode) return instance.ErrorCode;
            if (grouping == PropertyAliases.ErrorDescription) return instance.ErrorDescription;
            if (grouping == PropertyAliases.URI) return instance.URI;
            if (grouping == PropertyAliases.Adapter) return instance.Adapter;
            // A grouping not listed above gets null, which the caller writes as an empty
            // attribute.
            return null;
        }
    }
}
