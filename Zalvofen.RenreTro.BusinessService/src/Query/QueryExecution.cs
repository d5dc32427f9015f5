/*
 * Runs service instance, message, subscription and group-by queries against the message box and
 * management databases, and limits the results to the applications in the current user's access
 * policy unless that user has access to every application. Each method builds a new query helper
 * from the environment settings captured at construction, and no other state is kept between
 * calls. For restricted users, a service instance query is repeated once per permitted application
 * with an added application filter and the results are merged. Message queries are filtered by
 * artifact names, and group-by results from every message box are summed into one XML tree. That
 * tree can then be turned into filter descriptors that drill into its first group.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.Database.Queries;
using Zalvofen.RenreTro.BusinessService.Managers.Wmi;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Zalvofen.RenreTro.BusinessService.Query
{
    public class QueryExecution
    {
        #region Declarations

        /// <summary>
        /// Shared by every query helper, WMI manager and identity check that this class creates, so
        /// all calls target one environment.
        /// </summary>
        private readonly BizTalkEnvironmentSetting envSettings;
        /// <summary>
        /// Placeholder application name that is added to a restricted user's allowed list, so
        /// instances without a resolvable application name are still queried and pass the equality
        /// check.
        /// </summary>
        private readonly string applicationNameNotAvailable = "<Name is not available>";

        #endregion Declarations

        #region Construction

        public QueryExecution(BizTalkEnvironmentSetting envSettings)
        {
            this.envSettings = envSettings;
        }

        #endregion Construction

        #region Internal methods

        /// <summary>
        /// Returns up to maxMatches service instances. Restricted users either get their query run
        /// as is, when it already pins permitted applications, or get one query per application
        /// that has instances, merged and trimmed.
        /// </summary>
        internal ServiceInstances ExecuteServiceInstanceQuery(QueryRequest query, int maxMatches)
        {
            ServiceInstancesQueries objServiceInstanceQuery = new ServiceInstancesQueries(envSettings);
            // Users with access to all applications skip every application filter below.
            if (IdentityHelper.HasAllApplicationAccess(envSettings))
            {
                return objServiceInstanceQuery.GetAllServiceInstances(query, maxMatches);
            }

            var serviceInstances = new ServiceInstances();
            var applicationList = IdentityHelper.GetUserAccessPolicy(envSettings).applicationList;
            if (!applicationList.Contains(applicationNameNotAvailable))
            {
                applicationList.Add(applicationNameNotAvailable);
            }

            // This check throws if the query asks for an application outside the allowed list by
            // equality, so such a request fails rather than returning nothing.
            if (IsApplicationNamePresentInQuery(query.compositeFilter, applicationList))
            {
                return objServiceInstanceQuery.GetAllServiceInstances(query, maxMatches);
            }

            // Application names with instances are gathered across every message box that is
            // reached, restricted to the allowed list and de-duplicated, so each application is
            // queried only once.
            MessageBoxDatabases allAccessibleMsgBoxDatabases = Managers.Wmi.BizTalkGeneral.GetAllMsgboxDatabasesInfo(envSettings);

            List<string> applicationNamesWithInstances = new List<string>();
            foreach (MessageBoxDatabase msgBoxDb in allAccessibleMsgBoxDatabases)
            {
                string[] applicationNamesPerDb = (from application in new BizTalkMsgBoxDb(msgBoxDb.sqlInstanceName, msgBoxDb.name).GetApplicationNamesWithInstances(applicationList) select application).ToArray();

                foreach (string applicationNamePerDb in applicationNamesPerDb)
                {
                    if (!applicationNamesWithInstances.Contains(applicationNamePerDb))
                    {
                        applicationNamesWithInstances.Add(applicationNamePerDb);
                    }
                }
            }

            // The placeholder is always queried, even when no message box reported it.
            if (!applicationNamesWithInstances.Contains(applicationNameNotAvailable))
            {
                applicationNamesWithInstances.Add(applicationNameNotAvailable);
            }

            // The query object is changed in place: one application equality descriptor is added,
            // the query is run, then that same descriptor is removed. For example, apps A and B
            // plus the placeholder give three separate queries.
            foreach (var appName in applicationNamesWithInstances)
            {
                FilterDescriptor applicationFilterDescriptor = new FilterDescriptor
                {
                    filterOperator = FilterOperator.IsEqualTo,
                    member = PropertyAliases.Application,
                    memberType = FilterMemberType.String,
                    value = appName
                };

                // A query with no filter gets a new composite filter here, and that filter stays
                // on the caller's query after this method returns, with its descriptor removed.
                if (query.compositeFilter == null)
                {
                    query.compositeFilter = new CompositeFilter
                    {
                        filterDescriptorCollection = new FilterDescriptorCollection
                        {
                            applicationFilterDescriptor
                        }
                    };
                }
                else if (query.compositeFilter.filterDescriptorCollection == null)
                {
                    query.compositeFilter.filterDescriptorCollection = new FilterDescriptorCollection
                    {
                        applicationFilterDescriptor
                    };
                }
                else
                {
                    query.compositeFilter.filterDescriptorCollection.Add(applicationFilterDescriptor);
                }

                foreach (EntityObjects.ServiceInstance item in objServiceInstanceQuery.GetAllServiceInstances(query, maxMatches))
                {
                    serviceInstances.Add(item);
                }

                // The descriptor is removed by reference so that the next iteration's query
                // carries only its own application filter and not an AND of several.
                query.compositeFilter.filterDescriptorCollection.Remove(applicationFilterDescriptor);
            }

            var sortedServiceInstances = new ServiceInstances();

            // Each per-application query can return up to maxMatches, so the merged set can be
            // larger than that. For example, three applications returning 100 each with maxMatches
            // 100 gives 300, and only the 100 newest by CreationTime are kept.
            sortedServiceInstances.AddRange
            (
                    serviceInstances.OrderByDescending((EntityObjects.ServiceInstance objInstance) =>
                    {
                        return objInstance.CreationTime;
                    }).Take(maxMatches).ToArray()
            );

            return sortedServiceInstances;
        }

        /// <summary>
        /// Lists the messages of one service instance on the given host, with no application
        /// filtering applied.
        /// </summary>
        internal MessageInstances GetMessageInstancesForServiceInstanceID(Guid instannceId, string hostName)
        {
            MessagesInstancesQueries objMessageQuery = new MessagesInstancesQueries(envSettings);
            return objMessageQuery.GetAllMessages(instannceId, hostName);
        }

        /// <summary>
        /// Users who are neither super users nor under a GrantAll rule only see messages whose
        /// ServiceName matches an orchestration, receive port or send port that belongs to one of
        /// their permitted applications.
        /// </summary>
        internal MessageInstances ExecuteMessageInstancesQuery(QueryRequest query, int maxMatches)
        {
            MessagesInstancesQueries objMessageQuery = new MessagesInstancesQueries(envSettings);
            var userPolicy = IdentityHelper.GetUserAccessPolicy(envSettings);
            if (!IdentityHelper.IsSuperUser() && userPolicy.applicationRuleMethod != ApplicationUserAccessPolicyRuleMethod.GrantAll)
            {
                MessageInstances objMessageInstances = new MessageInstances();
                ValueList artifactLists = new ValueList();

                BizTalkMgmtDb bizTalkMgmtDb = new BizTalkMgmtDb(envSettings);
                // Null criteria ask the management database for all orchestrations, capped at
                // MAX_MATCHES_COUNT, and the port searches below use the same cap. Artifacts
                // beyond that cap never enter the allowed name list.
                var orchestrationList = bizTalkMgmtDb.SearchOrchestrations(null, null, null, null, GlobalPropertiesDefault.MAX_MATCHES_COUNT, null);
                var uapApplicationList = userPolicy.applicationList;
                artifactLists.AddRange(from orchestration in orchestrationList
                                       where uapApplicationList.Contains(orchestration.applicationName)
                                       select orchestration.name);

                var receivePorts = bizTalkMgmtDb.SearchReceivePorts(null, null, null, GlobalPropertiesDefault.MAX_MATCHES_COUNT, null);
                artifactLists.AddRange(from receivePort in receivePorts
                                       where uapApplicationList.Contains(receivePort.applicationName)
                                       select receivePort.name);

                var sendPorts = bizTalkMgmtDb.SearchSendPorts(null, null, null, null, null, null, GlobalPropertiesDefault.MAX_MATCHES_COUNT, null);
                artifactLists.AddRange(from sendPort in sendPorts
                                       where uapApplicationList.Contains(sendPort.applicationName)
                                       select sendPort.name);

                // The message query runs with maxMatches before this filtering is applied, so a
                // restricted user can receive fewer than maxMatches messages even when more
                // matching ones exist.
                objMessageInstances.AddRange(from messageInstance in objMessageQuery.GetAllMessages(query, maxMatches)
                                             where artifactLists.Contains(messageInstance.ServiceName)
                                             select messageInstance into message
                                             select message);

                return objMessageInstances;
            }

            // Super users and GrantAll policies get the message query unchanged.
            return objMessageQuery.GetAllMessages(query, maxMatches);
        }

        /// <summary>
        /// Subscription results are not filtered by application access.
        /// </summary>
        internal SubscriptionDetails GetSubscriptions(QueryRequest query, int maxMatches)
        {
            return new SubscriptionDetailsQueries(envSettings).GetAllSubscriptions(query, maxMatches);
        }

        /// <summary>
        /// The arguments are passed on in a different order: subscriptionId first, then server and
        /// database.
        /// </summary>
        internal SubscriptionExpressions GetSubscriptionFilterExpression(string msgBoxServer, string msgBoxDB, string subscriptionId)
        {
            return new SubscriptionDetailsQueries(envSettings).GetSubscriptionPredicates(subscriptionId, msgBoxServer, msgBoxDB);
        }

        /// <summary>
        /// Returns the message's context properties and, through partNames, the names of its parts.
        /// </summary>
        internal MessageContextProperties GetContextProperties(Guid messageId, out MessagePartNames partNames)
        {
            return new MessagesInstancesQueries(envSettings).GetContextProperties(messageId, out partNames);
        }

        /// <summary>
        /// Reads one part of the message by its name.
        /// </summary>
        internal MessagePart GetMessagePart(Guid messageId, String partName)
        {
            return new MessagesInstancesQueries(envSettings).GetMessagePart(messageId, partName);
        }

        internal Subscriptions ExecuteSubscriptionsQuery(QueryRequest query)
        {
            throw new Exception("Hard Coded");
        }

        /// <summary>
        /// Runs a group-by query over all message boxes and returns the consolidated XML. Through
        /// groupByFilter it also returns filter descriptors that select the first group. For
        /// restricted users, query.compositeFilter and its descriptor collection must not be null.
        /// </summary>
        internal XElement ExecuteGroupResultByQuery(QueryRequest query, int maxMatches, CompositeFilter originalCompositeFilter, out CompositeFilter groupByFilter)
        {
            ServiceInstancesQueries objServiceInstanceQuery = new ServiceInstancesQueries(envSettings);
            uapApplicationList applicationNames = null;
            bool forcedGroupByApplicationName = false;
            bool hasAllApplicationAccess = false;
            if (!IdentityHelper.HasAllApplicationAccess(envSettings))
            {
                applicationNames = IdentityHelper.GetUserAccessPolicy(envSettings).applicationList;

                // Forcing a group-by on application makes each record carry ApplicationName, so
                // records can be dropped per application during consolidation. The flag then hides
                // that grouping from the caller.
                if (!query.compositeFilter.filterDescriptorCollection.Any(fdc => fdc.member == PropertyAliases.GroupResultsBy && fdc.value == PropertyAliases.Application))
                {
                    forcedGroupByApplicationName = true;
                    // Force the groupBy application query to get Group BY Health Report based on application name
                    query.compositeFilter.filterDescriptorCollection.Add(
                        new FilterDescriptor()
                        {
                            member = PropertyAliases.GroupResultsBy,
                            value = PropertyAliases.Application,
                            memberType = FilterMemberType.String,
                            filterOperator = FilterOperator.IsEqualTo,

                        }
                   );
                }
            }
            else
            {
                hasAllApplicationAccess = true;
            }

            // Returns one XML result per message box, and consolidation reads its column list from
            // the first of them.
            List<XElement> groupByResultDataForEachMsgBox = objServiceInstanceQuery.GetAllServiceInstancesForGroupByResult(query, maxMatches);

            XElement groupByResult = ConsolidateAllMsgBoxGroupByResultData(groupByResultDataForEachMsgBox, maxMatches, applicationNames, forcedGroupByApplicationName, hasAllApplicationAccess);

            IEnumerable<XElement> columns = from c in groupByResult.Descendants("record")
                                            select c;

            // groupByFilter is the same object as originalCompositeFilter, not a copy, so the
            // edits below change the caller's original filter too.
            groupByFilter = originalCompositeFilter;

            if (columns.Any())
            {
                // Group-by descriptors are replaced by equality descriptors taken from the first
                // result record, so the filter now selects the instances of that group.
                groupByFilter.filterDescriptorCollection.RemoveAll(fd => fd.member == PropertyAliases.GroupResultsBy);

                List<FilterDescriptor> newFilterDescriptors = ConstructNewFilterDescriptorCollectionBasedOnGroupByResult(originalCompositeFilter, groupByResult);

                foreach (var fd in newFilterDescriptors)
                {
                    groupByFilter.filterDescriptorCollection.Add(fd);
                }
            }

            if (groupByResultDataForEachMsgBox.Any())
            {
                return groupByResult;
            }

            throw new Exception("ExecuteGroupResultByQuery didn't return any rows");
        }

        /// <summary>
        /// Check for GROUP BY in the Composite filter
        /// </summary>
        internal static bool IsGroupResultByPresentInFilter(CompositeFilter filter)
        {
            // Returns true when any descriptor groups results, whatever its value.
            return filter.filterDescriptorCollection.Any(fd => fd.member == PropertyAliases.GroupResultsBy);
        }

        /// <summary>
        /// Builds equality descriptors from the first record for each result column that the
        /// original filter does not already constrain, skipping the count column (any letter case).
        /// For example, a column with id "ServiceName" whose first-record value is "X" yields a
        /// descriptor that matches the ColumnAlias member against "X".
        /// </summary>
        internal static FilterDescriptorCollection ConstructNewFilterDescriptorCollectionBasedOnGroupByResult(CompositeFilter originalCompositeFilter, XElement groupByResultXml)
        {
            FilterDescriptorCollection filterDescriptorCollection = new FilterDescriptorCollection();

            IEnumerable<XElement> columns = from c in groupByResultXml.Descendants("column")
                                            select c;

            // First throws if the XML has no record, which is why the caller only invokes this
            // method after confirming that records exist.
            XElement firstRecord = (from c in groupByResultXml.Descendants("record")
                                    select c).First();

            foreach (XElement column in columns)
            {
                string memberName = column.Attribute("ColumnAlias").Value;
                string id = column.Attribute("id").Value;
                if (originalCompositeFilter.filterDescriptorCollection.FindAll(fd => fd.member == memberName).Any() == false && id.ToLower() != "count")
                {
                    // The record attribute is looked up by the column id, while the descriptor
                    // uses the column alias as its member.
                    string value = firstRecord.Attribute(id).Value;
                    FilterDescriptor fd = new FilterDescriptor
                    {
                        member = memberName,
                        memberType = FilterMemberType.String,
                        filterOperator = FilterOperator.IsEqualTo,
                        value = value
                    };
                    filterDescriptorCollection.Add(fd);
                }
            }

            return filterDescriptorCollection;
        }

        #endregion Internal methods

        #region Public methods

        /// <summary>
        /// The id must be a valid GUID string, or the Guid constructor throws. The IDs of the
        /// instance's messages are collected and passed to the WMI manager, which writes them under
        /// folderPath.
        /// </summary>
        public void SaveToFolderServiceInstanceMessages(string folderPath, string serviceInstanceId, string hostName)
        {
            List<string> messagesList = (from messageInstance in GetMessageInstancesForServiceInstanceID(new Guid(serviceInstanceId), hostName) select messageInstance.MessageID).ToList();

            Managers.Wmi.ServiceInstance serviceInstanceManager = new Managers.Wmi.ServiceInstance(envSettings);
            serviceInstanceManager.SaveToFileServiceInstanceMessages(folderPath, serviceInstanceId, messagesList);
        }

        /// <summary>
        /// Works like the method above but reports whether anything was saved: when the instance
        /// has no messages it returns false without calling the WMI manager.
        /// </summary>
        public bool SaveToFolderSubscriptionMessages(string folderPath, string serviceInstanceId, string hostName)
        {
            List<string> messagesList = (from messageInstance in GetMessageInstancesForServiceInstanceID(new Guid(serviceInstanceId), hostName) select messageInstance.MessageID).ToList();
            if (messagesList.Count > 0)
            {
                Managers.Wmi.ServiceInstance serviceInstanceManager = new Managers.Wmi.ServiceInstance(envSettings);
                serviceInstanceManager.SaveToFileServiceInstanceMessages(folderPath, serviceInstanceId, messagesList);
                return true;
            }
            return false;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Merges the per-message-box group-by records into one root/columns/records tree. Records
        /// that are equal on every attribute except Count become one record with the counts summed.
        /// For example, Status=Suspended with Count 3 in one box and Count 4 in another becomes a
        /// single record with Count 7.
        /// </summary>
        private static XElement ConsolidateAllMsgBoxGroupByResultData(List<XElement> groupByResultDataForEachMsgBox, int maxMatches, uapApplicationList applicationNames, bool forcedApplicationGroupBy, bool hasAllApplicationAccess)
        {
            XElement groupByResult;
            List<XElement> records = new List<XElement>();
            foreach (XElement record in groupByResultDataForEachMsgBox.SelectMany(x => x.Descendants("record")))
            {
                if (!hasAllApplicationAccess)
                {
                    // For restricted users, every record must carry an ApplicationName attribute,
                    // and records for applications outside the allowed list are skipped.
                    if (!applicationNames.Contains(record.Attribute("ApplicationName").Value))
                    {
                        continue;
                    }
                    if (forcedApplicationGroupBy)
                    {
                        // Removing the forced application attribute changes the input record
                        // itself. Records from different applications then compare equal and are
                        // summed together.
                        record.Attribute("ApplicationName").Remove();
                    }
                }

                // Comparison uses a copy without Count, because records that differ only in their
                // counts must still match.
                XElement copyRecord = new XElement(record);
                copyRecord.Attribute("Count").Remove();
                try
                {
                    // First throws when no earlier record matches, and the catch treats that as a
                    // new group. The original record, with its Count, is then kept.
                    XElement matchingRecord = records.First(r => XNode.DeepEquals(toCompareRecord(r), copyRecord));
                    int sum = Convert.ToInt32(matchingRecord.Attribute("Count").Value) + Convert.ToInt32(record.Attribute("Count").Value);
                    matchingRecord.Attribute("Count").Value = sum.ToString(CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    records.Add(record);
                }
            }

            // The column definitions come only from the first message box's result, so every box
            // is expected to return the same columns.
            List<XElement> columns = (from c in groupByResultDataForEachMsgBox.First().Descendants("column") select c).ToList();

            if (forcedApplicationGroupBy)
            {
                // The forced ApplicationName column is dropped so the output shows only the
                // grouping the caller asked for.
                columns.RemoveAll(c => c.Attribute("id").Value == "ApplicationName");
            }

            groupByResult = new XElement("root",
                             new XElement("columns",
                                                 columns
                                                 ),
                             new XElement("records",
                                                 records
                                                 ));
            return groupByResult;
        }

        /// <summary>
        /// Returns a Count-free copy of a record for comparison, leaving the stored record and its
        /// Count unchanged.
        /// </summary>
        private static XElement toCompareRecord(XElement record)
        {
            XElement copyRecord = new XElement(record);
            copyRecord.Attribute("Count").Remove();
            return copyRecord;
        }

        /// <summary>
        /// Returns true only when the filter has application descriptors and all of them use
        /// IsEqualTo with allowed names. For example, Application == A alone gives true, while
        /// adding a second application descriptor with another operator gives false, which sends
        /// the caller to per-application querying.
        /// </summary>
        private static bool IsApplicationNamePresentInQuery(CompositeFilter filter, uapApplicationList applicationNames)
        {
            if (filter == null || filter.filterDescriptorCollection == null)
            {
                return false;
            }

            var applicationNodes = filter.filterDescriptorCollection.Where(fd => fd.member == PropertyAliases.Application).ToList();
            if (applicationNodes.Any())
            {
                // Only equality descriptors are checked against the allowed list. Other operators
                // naming a disallowed application do not throw here and lead to a false result.
                if (applicationNodes.Any(fd => fd.filterOperator == FilterOperator.IsEqualTo && !applicationNames.Contains(fd.value)))
                {
                    throw new Exception("User does not have access to this application");
                }
                if (applicationNodes.All(fd => fd.filterOperator == FilterOperator.IsEqualTo))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion Private methods
    }
}
