/*
 * Lists the message box subscriptions of a BizTalk environment and rebuilds the filter expressions
 * of a single subscription. GetAllSubscriptions turns the caller's filter into parameters for the
 * ops_LoadSubscriptions stored procedure and runs it against every message box database found by
 * the constructor. It maps each row to a SubscriptionDetail, using service and service-class names
 * loaded from CommonQueries. It then trims the merged list to the artifacts the current user may
 * see, removes duplicates and caps the count. GetSubscriptionPredicates joins property names from
 * the management database with predicates from one message box, then chains them with And/Or
 * markers.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.Managers.Wmi;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Data.SqlClient;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.Query;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.Queries
{
    public class SubscriptionDetailsQueries
    {
        /// <summary>
        /// Set once in the constructor. GetAllSubscriptions queries each entry, while
        /// GetCacheServiceName reads only the first one, so that lookup needs at least one message
        /// box.
        /// </summary>
        private readonly MessageBoxDatabases msgBoxDbs;
        private readonly BizTalkEnvironmentSetting settings;

        public SubscriptionDetailsQueries(BizTalkEnvironmentSetting settings)
        {
            this.settings = settings;
            // The message box list is loaded once here, so it stays the same for the life of this
            // instance.
            msgBoxDbs = BizTalkGeneral.GetAllMsgboxDatabasesInfo(this.settings);
        }

        /// <summary>
        /// Collects subscriptions from every message box, applies the user's access policy, and
        /// returns at most maxMatches entries with distinct SubscriptionId values. The entry kept
        /// for each id is the one with the greatest CreationTime.
        /// </summary>
        internal SubscriptionDetails GetAllSubscriptions(QueryRequest query, int maxMatches)
        {
            CommonQueries commonQueries = new CommonQueries(this.settings);

             // Merges the orchestration, send port and receive port maps into a single id-to-name
             // map used to fill ServiceName and to resolve ServiceName filters. ToDictionary
             // throws ArgumentException if the same GUID appears in more than one of the three
             // maps.
             var namesDictionary = new List<Dictionary<Guid, string>>()
                {
                    commonQueries.ops_LoadOrchestrationServiceNames(),
                    commonQueries.ops_LoadSendPortServiceNames(),
                    commonQueries.ops_LoadReceivePortServiceNames()
                }.SelectMany(dict => dict)
                 .ToDictionary(pair => pair.Key, pair => pair.Value);
            // Keyed by the subscription's uidClassID column; used to fill ServiceClass.
            var serviceClassNames = commonQueries.LoadServiceClassNames();
            SubscriptionDetails tempSubscriptionDetails = new SubscriptionDetails();
            // Every database gets the same filter and limit, so the merged list can exceed
            // maxMatches until the Take on the final line.
            foreach (MessageBoxDatabase msgBoxDb in msgBoxDbs)
            {

                SubscriptionDetails subscription = ops_LoadSubscriptions(msgBoxDb.sqlInstanceName, msgBoxDb.name, namesDictionary, serviceClassNames, query, maxMatches);
                tempSubscriptionDetails.AddRange(subscription);
            }

            SubscriptionDetails subscriptionDetails = new SubscriptionDetails();
            var isSuperUser = IdentityHelper.IsSuperUser();
            var userAccessPolicy = IdentityHelper.GetUserAccessPolicy(settings);

            // Super users, and policies whose rule is GrantAll, skip this block and see every
            // subscription.
            if (!isSuperUser && userAccessPolicy.applicationRuleMethod !=
                ApplicationUserAccessPolicyRuleMethod.GrantAll)
            {
                ValueList artifactLists = new ValueList();
                BizTalkMgmtDb bizTalkMgmtDb = new BizTalkMgmtDb(settings);
                uapApplicationList userAccessPolicyUAPApplicationList = userAccessPolicy.applicationList;
                // Loads orchestrations with no search criteria, up to the global match limit, so
                // that only names from the policy's applications are kept.
                OrchestrationCollection applicationOrchestrationCollection = bizTalkMgmtDb.SearchOrchestrations(null, null, null, null, GlobalPropertiesDefault.MAX_MATCHES_COUNT, null);

                artifactLists.AddRange(
                    applicationOrchestrationCollection.Where(
                        orchestration =>
                            userAccessPolicyUAPApplicationList.Contains(orchestration.applicationName))
                        .Select(item => item.name));

                ReceivePortCollection applicationReceivePortCollection = bizTalkMgmtDb.SearchReceivePorts(null, null, null, GlobalPropertiesDefault.MAX_MATCHES_COUNT, null);

                artifactLists.AddRange(
                    applicationReceivePortCollection.Where(
                        receivePort => userAccessPolicyUAPApplicationList.Contains(receivePort.applicationName))
                        .Select(item => item.name));

                SendPortCollection applicationSendPortCollection = bizTalkMgmtDb.SearchSendPorts(null, null, null, null, null, null, GlobalPropertiesDefault.MAX_MATCHES_COUNT, null);

                artifactLists.AddRange(
                    applicationSendPortCollection.Where(
                        sendPort => userAccessPolicyUAPApplicationList.Contains(sendPort.applicationName))
                        .Select(item => item.name));

                // ops_LoadSubscriptions gives this name to cache subscriptions whose service id is
                // unknown, so adding it here keeps those subscriptions visible to restricted
                // users.
                artifactLists.Add("BizTalkCachingService");

                // A subscription survives only if its ServiceName equals the name of an allowed
                // orchestration, receive port or send port, or is the caching name.
                List<SubscriptionDetail> subscriptionInAccessRange =
                    tempSubscriptionDetails.Where(subscription => artifactLists.Contains(subscription.ServiceName)).Select(item => item).ToList();

                // The collection is refilled in place, so the shared code below handles the
                // filtered and the unfiltered case the same way.
                tempSubscriptionDetails.Clear();
                tempSubscriptionDetails.AddRange(subscriptionInAccessRange);
            }

            // Example with maxMatches 3 and rows A(t2), A(t1), B(t3), C(t0), D(t4). Descending
            // order gives D, B, A(t2), A(t1), C. GroupBy keeps groups in first-seen order, and
            // First keeps the newest A, giving D, B, A, C. Take(3) then returns D, B, A.
            subscriptionDetails.AddRange(tempSubscriptionDetails.OrderByDescending(subs => subs.CreationTime).GroupBy(group => group.SubscriptionId).Select(sub => sub.First()).Take(maxMatches).ToList());

            return subscriptionDetails;

        }

        /// <summary>
        /// Runs ops_LoadSubscriptions on one database and maps each row. MsgBoxServer and MsgBoxDB
        /// are recorded so that GetSubscriptionPredicates can later be called for that database.
        /// </summary>
        private SubscriptionDetails ops_LoadSubscriptions(string msgboxDbSQLInstanceName, string msgboxDbName, IDictionary<Guid, string> dictServiceNames, IDictionary<Guid, string> dictServiceClassNames, QueryRequest query, int maxMatches)
        {
            DatabaseManager dbManager = new DatabaseManager();
            ops_OperateOnSubscriptionParameter parameter = GetParametersForAllSubscriptions(query.queryType, query.compositeFilter, dictServiceNames, maxMatches);
            SqlCommand cmd = GetSqlCommandForAllSubscriptions(parameter);
            DataTable dt = dbManager.ExecuteSQLQuery(msgboxDbSQLInstanceName, msgboxDbName, cmd);

            SubscriptionDetails subscriptiondetailscollection = new SubscriptionDetails();
            foreach (DataRow row in dt.Rows)
            {
                SubscriptionDetail subscription = new SubscriptionDetail();
                subscription.MsgBoxDB = msgboxDbName;
                subscription.MsgBoxServer = msgboxDbSQLInstanceName;

                // Populate Subscription ID
                if (dt.Columns.IndexOf("nID") >= 0 && row["nID"] != DBNull.Value)
                {
                    subscription.Id = Convert.ToString(row["nID"]);
                }

                // Populate Subscription Name
                if (dt.Columns.IndexOf("nvcName") < 0 || row["nvcName"] == DBNull.Value)
                {
                    subscription.Name = "NA";
                }
                else if (dt.Columns.IndexOf("nvcName") >= 0)
                {
                    subscription.Name = Convert.ToString(row["nvcName"]);
                }

                // Populate Service Class Type Name
                if (dt.Columns.IndexOf("uidClassID") > 0 && row["uidClassID"] != DBNull.Value)
                {
                    Guid serviceClassID = new Guid(Convert.ToString(row["uidClassID"]));
                    // Example: an unknown class id with Name "Cache:x" gives "Other", and with any
                    // other name gives "NA".
                    subscription.ServiceClass = dictServiceClassNames.ContainsKey(serviceClassID) ? dictServiceClassNames[serviceClassID] : (subscription.Name.Contains("Cache:") ? "Other" : "NA");
                }

                // Populate Instance Subscription ID. If not instance subscription then subscription type would be an activation subscription
                if (dt.Columns.IndexOf("uidInstanceID") > 0 && row["uidInstanceID"] != DBNull.Value)
                {
                    subscription.ServiceInstanceID = Convert.ToString(row["uidInstanceID"]);
                    SubscriptionType subscriptionType = (SubscriptionType)Enum.ToObject(typeof(SubscriptionType), SubscriptionType.InstanceSubscription);
                    subscription.SubscriptionType = CommonQueries.ConvertSubscriptionTypeEnumToString(subscriptionType);
                }
                else
                {
                    SubscriptionType subscriptionType = (SubscriptionType)Enum.ToObject(typeof(SubscriptionType), SubscriptionType.ActivationSubscription);
                    subscription.SubscriptionType = CommonQueries.ConvertSubscriptionTypeEnumToString(subscriptionType);
                }

                // Populate Subscription ID
                if (dt.Columns.IndexOf("uidSubID") > 0 && row["uidSubID"] != DBNull.Value)
                {
                    // SubscriptionId is the key that GetAllSubscriptions deduplicates on, and the
                    // value GetSubscriptionPredicates matches, ignoring case.
                    subscription.SubscriptionId = Convert.ToString(row["uidSubID"]);
                }

                if (dt.Columns.IndexOf("uidServiceID") >= 0 && row["uidServiceID"] != DBNull.Value)
                {
                    subscription.ServiceTypeID = Convert.ToString(row["uidServiceID"]);

                    Guid serviceID = new Guid(Convert.ToString(row["uidServiceID"]));
                    // An id absent from the merged map gets "BizTalkCachingService" when the name
                    // contains "Cache:", otherwise "NA". That caching name is the one the access
                    // filter adds and the ServiceName filter treats specially.
                    subscription.ServiceName = dictServiceNames.ContainsKey(serviceID) ? dictServiceNames[serviceID] : (subscription.Name.Contains("Cache:") ? "BizTalkCachingService" : "NA");
                }

                // Populate Host name
                if (dt.Columns.IndexOf("nvcApplicationName") > 0 && row["nvcApplicationName"] != DBNull.Value)
                {
                    subscription.HostName = Convert.ToString(row["nvcApplicationName"]);
                }

                // Creation time
                if (dt.Columns.IndexOf("dtTimeStamp") > 0 && row["dtTimeStamp"] != DBNull.Value)
                {
                    subscription.CreationTime = Helper.ConvertToUTCDateTimeString(row["dtTimeStamp"]);
                }
                else
                {
                    // Rows without a timestamp get Helper's base value, which then takes part in
                    // the CreationTime ordering in GetAllSubscriptions.
                    subscription.CreationTime = Helper.GetBaseUTCDateTimeString();
                }

                // OrderedDelivery
                if (row["fOrderedDelivery"] != DBNull.Value)
                {
                    subscription.OrderedDelivery = Convert.ToBoolean(row["fOrderedDelivery"]);
                }

                // RequestResponse
                if (row["fIsRequestResponse"] != DBNull.Value)
                {
                    subscription.RequestResponse = Convert.ToBoolean(row["fIsRequestResponse"]);
                }

                // Priority
                if (row["snPriority"] != DBNull.Value)
                {
                    subscription.Priority = Convert.ToString(row["snPriority"]);
                }

                // SubscriptionState
                if (dt.Columns.IndexOf("fEnabled") > 0 && row["fEnabled"] != DBNull.Value)
                {
                    // Enum.ToObject accepts any integer, including values the SubscriptionState
                    // enum does not define.
                    int subscriptionState = Convert.ToInt32(row["fEnabled"]);
                    SubscriptionState state = (SubscriptionState)Enum.ToObject(typeof(SubscriptionState), subscriptionState);
                    subscription.State = CommonQueries.ConvertSubscriptionStateEnumToString(state);
                }

                if (dt.Columns.IndexOf("dtStartWindow") > 0 && row["dtStartWindow"] != DBNull.Value)
                {
                    // StartWindow, EndWindow and ValidTime all fall back to Helper's base value
                    // when the column is missing or null.
                    subscription.StartWindow = Helper.ConvertToUTCDateTimeString(row["dtStartWindow"]);
                }
                else
                {
                    subscription.StartWindow = Helper.GetBaseUTCDateTimeString();
                }

                if (dt.Columns.IndexOf("dtEndWindow") > 0 && row["dtEndWindow"] != DBNull.Value)
                {
                    subscription.EndWindow = Helper.ConvertToUTCDateTimeString(row["dtEndWindow"]);
                }
                else
                {
                    subscription.EndWindow = Helper.GetBaseUTCDateTimeString();
                }

                if (dt.Columns.IndexOf("dtValid") > 0 && row["dtValid"] != DBNull.Value)
                {
                    subscription.ValidTime = Helper.ConvertToUTCDateTimeString(row["dtValid"]);
                }
                else
                {
                    subscription.ValidTime = Helper.GetBaseUTCDateTimeString();
                }

                subscriptiondetailscollection.Add(subscription);
            }

            return subscriptiondetailscollection;
        }

        private SqlCommand GetSqlCommandForAllSubscriptions(ops_OperateOnSubscriptionParameter parameter)
        {
            // @nMaxMatches and @nSubscriptionCount both carry the caller's limit, and
            // @fMultiMessagebox is always sent as 0.
            SqlCommand cmd = new SqlCommand("ops_LoadSubscriptions") { CommandType = CommandType.StoredProcedure };

            cmd.Parameters.AddWithValue("@uidInstanceID", parameter.instanceId);
            cmd.Parameters.AddWithValue("@nSubscriptionType", parameter.subscriptionType);
            cmd.Parameters.AddWithValue("@uidServiceType", parameter.serviceType);
            cmd.Parameters.AddWithValue("@snServiceTypeOperator", parameter.serviceTypeOpeartor);
            cmd.Parameters.AddWithValue("@nMaxMatches", parameter.maxMatches);
            cmd.Parameters.AddWithValue("@uidAccessorID", parameter.accessorGuid);
            cmd.Parameters.AddWithValue("@fMultiMessagebox", 0);
            cmd.Parameters.AddWithValue("@nSubscriptionCount", parameter.maxMatches);

            return cmd;
        }

        /// <summary>
        /// Starting values for the filter-based overload below, which overwrites fields as filters
        /// match and always replaces maxMatches with the caller's limit.
        /// </summary>
        private ops_OperateOnSubscriptionParameter GetParametersForAllSubscriptions()
        {
            Guid empty = new Guid("00000000-0000-0000-0000-000000000000");

            ops_OperateOnSubscriptionParameter parameter = new ops_OperateOnSubscriptionParameter
            {
                instanceId = empty,
                subscriptionType = 0,
                subscriptionTypeOperator = 0,
                serviceType = empty,
                serviceTypeOpeartor = 0,
                maxMatches = 51,
            };

            return parameter;
        }

        private string GetCacheServiceName()
        {
            DatabaseManager dbManager = new DatabaseManager();
            // TOP 1 means the loop below runs at most once, and an empty string comes back when no
            // subscription name contains "Cache:".
            string serviceNamesCmd = @"SELECT TOP 1 [uidServiceID] " +
                                     " FROM Subscription WHERE [nvcName] LIKE '%Cache:%'";

            string cacheServiceID = string.Empty;

            DataTable cacheServiceIDs = dbManager.ExecuteSQLQuery(msgBoxDbs[0].sqlInstanceName, msgBoxDbs[0].name, serviceNamesCmd);
            foreach (DataRow row in cacheServiceIDs.Rows)
            {
                cacheServiceID = Convert.ToString(row["uidServiceID"]);
            }

            return cacheServiceID;
        }

        /// <summary>
        /// Descriptors are handled in order, so a later descriptor for the same member overwrites
        /// an earlier one. A ServiceInstanceID value that is not a GUID makes the Guid constructor
        /// throw FormatException.
        /// </summary>
        private ops_OperateOnSubscriptionParameter GetParametersForAllSubscriptions(QueryType queryType, CompositeFilter filter, IDictionary<Guid, string> dictServiceNames, int maxMatches)
        {
            ops_OperateOnSubscriptionParameter parameter = GetParametersForAllSubscriptions();

            foreach (FilterDescriptor desc in filter.filterDescriptorCollection)
            {
                if (desc.member == PropertyAliases.ServiceInstanceID)
                {
                    parameter.instanceId = new Guid(desc.value);
                }

                if (desc.member == PropertyAliases.ServiceName)
                {
                    var temp = desc;

                    if (!temp.value.Equals("BizTalkCachingService"))
                    {
                        // A case-sensitive substring match against every known service name.
                        // Example: value "Order" matches both "OrderProcess" and "SendOrder", and
                        // only the first key in dictionary enumeration order is sent.
                        var matchedNames = dictServiceNames.Where(c => c.Value.Contains(temp.value)).Select(c => c.Key);

                        if (matchedNames != null && matchedNames.Any())
                        {
                            parameter.serviceType = matchedNames.First();
                            parameter.serviceTypeOpeartor = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                        }
                        else
                        {
                            // No known name matches, so the fixed GUID on this line is sent in
                            // place of a real service id.
                            parameter.serviceType = new Guid("11111111-1111-1111-1111-111111111111");
                            parameter.serviceTypeOpeartor = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                        }
                    }
                    else
                    {
                        // For the caching name the id is read from a live subscription instead. If
                        // none exists, the service type and operator keep their earlier values.
                        string cachingServiceID = GetCacheServiceName();
                        if (!string.IsNullOrEmpty(cachingServiceID))
                        {
                            parameter.serviceType = Guid.Parse(cachingServiceID);
                            parameter.serviceTypeOpeartor = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);
                        }
                    }
                }

                if (desc.member == PropertyAliases.SubscriptionType)
                {
                    parameter.subscriptionTypeOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(desc.filterOperator);

                    // The procedure takes one type only, so "not equal" is sent as "equal" with the
                    // other type; any other operator keeps its converted operator and leaves the type at 0.
                    if (desc.filterOperator == FilterOperator.IsEqualTo)
                    {
                        parameter.subscriptionType = (int)CommonQueries.ConvertSubscriptionTypeConstantToEnum(desc.value);
                    }
                    else if (desc.filterOperator == FilterOperator.IsNotEqualTo)
                    {
                        parameter.subscriptionTypeOperator = CommonQueries.ConvertFilterOperatorToBizTalkOperator(FilterOperator.IsEqualTo);
                        // Example: "not equal ActivationSubscription" is sent as equal, with type
                        // InstanceSubscription cast to int.
                        parameter.subscriptionType = (int)(CommonQueries.ConvertSubscriptionTypeConstantToEnum(desc.value) == SubscriptionsType.ActivationSubscription
                            ? SubscriptionsType.InstanceSubscription : SubscriptionsType.ActivationSubscription);
                    }
                }
            }

            // Overrides the starting value, so the limit always comes from the caller.
            parameter.maxMatches = maxMatches;

            return parameter;
        }

        /// <summary>
        /// The result lists property/value/operator triples. GroupBy is "And" within a predicate
        /// group, and the last expression of a group becomes "Or" when further predicates follow.
        /// Example: group G1 with p1 and p2 and group G2 with p3 gives p1 And, p2 Or, p3 And, which
        /// reads as (p1 and p2) or p3.
        /// </summary>
        internal SubscriptionExpressions GetSubscriptionPredicates(string subscriptionId, string msgBoxServer, string msgBoxDB)
        {
            List<PredicateValue> predicateValues = new List<PredicateValue>();
            SubscriptionExpressions subscriptionExpressions = new SubscriptionExpressions();
            List<ops_SubscriptionPredicates> predicates = new List<ops_SubscriptionPredicates>();

            predicateValues = GetPredicatePropertyValues();

            // All predicates of the database are loaded and then narrowed to this subscription,
            // ignoring case.
            predicates = ops_LoadSubscriptionPredicates(msgBoxServer, msgBoxDB, predicateValues).Where(p => p.subscriptionId.ToLower() == subscriptionId.ToLower()).ToList();


            //Get the distinct predicate group ids of the subscription
            List<string> UniqueGrpIDList = predicates.ToList().GroupBy(x => x.predicateGroupId).Select(p => p.First())
                .Select(x => x.predicateGroupId).ToList();

            // Counts the predicates used so far across groups, to tell whether another group
            // follows the current one.
            int indexPred = 0;

                foreach (string groupID in UniqueGrpIDList)
                {
                    if (indexPred < predicates.Count())
                    {
                        List<ops_SubscriptionPredicates> expressions =
                            predicates.Where(predicateId => predicateId.predicateGroupId.ToLower() == groupID.ToLower()).ToList();
                        // Remembered so that "Or" is set only when this group added expressions;
                        // otherwise the previous group's last expression would be marked.
                        int countBeforeGroup = subscriptionExpressions.Count;
                        foreach (ops_SubscriptionPredicates fExp in expressions)
                        {
                            indexPred++;
                            // One expression is emitted per property-map entry with a matching
                            // propId. A predicate with no match adds nothing, and duplicate ids
                            // add several.
                            foreach (PredicateValue p in predicateValues.Where(p => p.propId.ToLower() == fExp.propId.ToLower()).ToList())
                            {
                                SubscriptionExpression expression = new SubscriptionExpression();
                                expression.GroupBy = "And";
                                expression.Value = fExp.value;
                                expression.Operator = fExp.predicateComparison;
                                expression.Property = p.value.ToString();
                                subscriptionExpressions.Add(expression);
                            }
                        }
                        if (subscriptionExpressions.Count > countBeforeGroup && predicates.Count() > indexPred)
                        {
                            subscriptionExpressions[subscriptionExpressions.Count - 1].GroupBy = "Or";
                        }
                    }
                
            }

            return subscriptionExpressions;
        }

        private static List<ops_SubscriptionPredicates> ops_LoadSubscriptionPredicates(string msgboxDbSQLInstanceName, string msgboxDbName, List<PredicateValue> properties)
        {
            List<ops_SubscriptionPredicates> predicates = new List<ops_SubscriptionPredicates>();
            DatabaseManager dbManager = new DatabaseManager();
            SqlCommand cmd = new SqlCommand("ops_LoadSubscriptionPredicates") { CommandType = CommandType.StoredProcedure };
            cmd.Parameters.AddWithValue("@nSubscriptionPredicateCount", 0);
            DataTable dt = dbManager.ExecuteSQLQuery(msgboxDbSQLInstanceName, msgboxDbName, cmd);

            foreach (DataRow row in dt.Rows)
            {
                ops_SubscriptionPredicates predicate = new ops_SubscriptionPredicates();
                predicate.propId = Convert.ToString(row["uidPropID"]);
                predicate.subscriptionId = Convert.ToString(row["uidSubID"]);
                predicate.predicateGroupId = Convert.ToString(row["uidPredicateGroupID"]);
                predicate.predicateComparison = (PredicateComparison)row["snComparison"];
                predicate.value = (Convert.ToString(row["vtValue"]) != string.Empty ? Convert.ToString(row["vtValue"]) : null);
                predicates.Add(predicate);
            }

            return predicates;
        }

        /// <summary>
        /// Reads the property-id-to-name map from the management database rather than a message
        /// box. Each value is kept as an object and turned into a string only when an expression is
        /// built.
        /// </summary>
        private List<PredicateValue> GetPredicatePropertyValues()
        {
            List<PredicateValue> properties = new List<PredicateValue>();
            DatabaseManager dbManager = new DatabaseManager();
            SqlCommand cmd = new SqlCommand("ops_MapPredicatePropIDToString") { CommandType = CommandType.StoredProcedure };
            cmd.Parameters.AddWithValue("@nPropertiesCount", 0);
            DataTable dt = dbManager.ExecuteSQLQuery(settings.mgmtDbSqlInstanceName, settings.mgmtDbName, cmd);

            foreach (DataRow row in dt.Rows)
            {
                PredicateValue property = new PredicateValue
                {
                    propId = Convert.ToString(row["id"]),
                    value = row["msgtype"]
                };
                properties.Add(property);
            }

            return properties;
        }
    }
}
