/*
 * Serves event-log queries for one environment, chosen at construction, and links event-log
 * entries to knowledge-base articles. Instance methods use the stored settings for the
 * authorization check and as the environment id in tag matching; static methods take their
 * environment as an argument. GetEventLogData and GetEventLogKBArticle share one scheme:
 * IsTagMatchPositive tests each tag row for the event id and counts matched tags, and the articles
 * with the top count are attached. Enabling and disabling walk BizTalk servers, group SQL servers
 * and alert-configured SQL servers, and GetAllServersInGroup merges the same three sources to
 * scope queries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using log4net;
using Ionic.Zip;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.Managers;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.Common;
using Microsoft.BizTalk.ExplorerOM;
using Zalvofen.RenreTro.BusinessService.License;
using System.Management;
using Newtonsoft.Json;
using Zalvofen.RenreTro.Diagnostics.Tracing.Aspects;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class AdvancedEventViewerBusinessService
    {
        /// <summary>
        /// Set once in the constructor. Every instance method authorizes against it, and
        /// IsTagMatchPositive compares its id with a tag row's EnvironmentId.
        /// </summary>
        private readonly BizTalkEnvironmentSetting settings;

        /// <summary>
        /// Constructor for executing the methods coresponding to the environment selected in UI
        /// </summary>
        /// <param name="settings"></param>
		[LogAspect(typeof(LogAspectHandler))]
        public AdvancedEventViewerBusinessService(BizTalkEnvironmentSetting settings)
        {
            // The setting is stored as given; nothing here checks it, so later calls depend on it
            // having an id.
            this.settings = settings;
        }

        /// <summary>
        /// Get Column values for Filtering events.
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        [LogAspect(typeof(LogAspectHandler))]
        public GetEventLogFilterColumnValuesResponse GetEventLogFilterColumnValues(EventLogFilterColumn column)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, AdvancedEventViewerOperation.GetEventLogFilterColumnValues);

            // Distinct column values are limited to the servers from GetAllServersInGroup, which
            // reads group settings and the database on each call.
            var list = B360Database.AEVDb.GetDistinctEventLogDataColumn(column, GetAllServersInGroup());
            var response = new EventLogFilterColumnValues();
            response.AddRange(list);
            return new GetEventLogFilterColumnValuesResponse { success = true, eventLogFilterColumnValues = response };
        }

        [LogAspect(typeof(LogAspectHandler))]
        public GetEventLogDataResponse GetEventLogData(string environmentId, CompositeFilter filter, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, AdvancedEventViewerOperation.GetEventLogData);

            // The composite filter becomes a WHERE clause string here. maxMatches and the group
            // server list go to the same query.
            var whereString = CompositeFilter.GetWhereClauseString(filter);
            var logData = B360Database.AEVDb.GetEventLogData(environmentId, whereString, maxMatches, GetAllServersInGroup());
            // Tags are read once and reused for every entry; when the tag list is null, entries
            // are returned without article ids.
            var eventLogTags = B360Database.KnowledgebaseDb.GetEventLogTags();
            if (eventLogTags != null)
            {
                foreach (var el in logData)
                {
                    // Only tag rows whose SourceId equals this entry's event id are candidates.
                    var importantRows = eventLogTags.Where(c => c.SourceId == el.eventId).ToList();

                    if (importantRows.Any())
                    {
                        // Keys are article ids, so each article may appear only once among the
                        // positive rows. The value is the number of non-empty tags that matched.
                        Dictionary<string, int> KBtagMatch = new Dictionary<string, int>();

                        foreach (var matchedRow in importantRows)
                        {
                            int matchCount;
                            if (IsTagMatchPositive(el, matchedRow, out matchCount))
                            {
                                KBtagMatch.Add(matchedRow.ArticleId, matchCount);
                            }
                        }
                        var articleIds = new ArticleIds();
                        //Select Article whose TagMatch Count is Zero
                        if (KBtagMatch.All(q => q.Value.Equals(0)))
                        {
                            var allTagMatchArticle = importantRows
                            .Where(a => String.IsNullOrEmpty(a.EnvironmentId) && String.IsNullOrEmpty(a.ComputerName)
                                            && String.IsNullOrEmpty(a.Source) && String.IsNullOrEmpty(a.Category)
                                            && String.IsNullOrEmpty(a.LogUser) && String.IsNullOrEmpty(a.LogName)
                                            && String.IsNullOrEmpty(a.LogType) && String.IsNullOrEmpty(a.MessageTextToken))
                                            .Select(a => new ArticleIdTitle { articleTitle = a.Title, articleId = a.ArticleId })
                                            .ToList();
                            if (allTagMatchArticle.Any())
                            {
                                articleIds.Add(allTagMatchArticle.First());
                            }
                        }
                        else
                        {

                            // On equal counts the lambda keeps r, but ties don't change the
                            // outcome because every article sharing the top count is then
                            // selected. For example counts {a:2, b:3, c:3} give a maximum of 3 and
                            // attach articles b and c.
                            var maxTagMatchArticle = KBtagMatch.Aggregate((l, r) => l.Value > r.Value ? l : r);

                            //Select Articles with similar tag match counts.
                            var selectArticles = KBtagMatch.Where(c => c.Value == maxTagMatchArticle.Value).ToList();

                            //Map Article ID to Title
                            if (selectArticles.Any())
                            {
                                foreach (var keyValuePair in selectArticles)
                                {
                                    // The first row with that article id supplies the title; the
                                    // key came from importantRows, so at least one such row
                                    // exists.
                                    var selectedArticleTitle = importantRows.Where(a => a.ArticleId == keyValuePair.Key
                                    )
                                        .Select(a => new ArticleIdTitle { articleTitle = a.Title, articleId = a.ArticleId })
                                        .ToList();
                                    articleIds.Add(selectedArticleTitle.First());
                                }
                            }
                        }


                        if (articleIds.Any())
                        {
                            // articleIds on the entry is left untouched when no article was
                            // chosen.
                            el.articleIds = articleIds;
                        }
                    }
                }
            }
            return new GetEventLogDataResponse { success = true, eventLogDataCollection = logData };
        }

        /// <summary>
        /// Applies the same article selection as GetEventLogData to one entry supplied by the
        /// caller. It writes the result into that entry's articleIds and returns the same object.
        /// </summary>
        [LogAspect(typeof(LogAspectHandler))]
        public GetEventLogKBArticleResponse GetEventLogKBArticle(EventLogData eventLogData)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, AdvancedEventViewerOperation.GetEventLogKBArticle);
            var eventLogTags = B360Database.KnowledgebaseDb.GetEventLogTags();
            var importantRows = eventLogTags.Where(c => c.SourceId == eventLogData.eventId).ToList();

            if (importantRows.Any())
            {
                Dictionary<string, int> KBtagMatch = new Dictionary<string, int>();

                foreach (var matchedRow in importantRows)
                {
                    int matchCount;
                    if (IsTagMatchPositive(eventLogData, matchedRow, out matchCount))
                    {
                        KBtagMatch.Add(matchedRow.ArticleId, matchCount);
                    }
                }
                var articleIds = new ArticleIds();
                //Select Article whose TagMatch Count is Zero
                if (KBtagMatch.All(q => q.Value.Equals(0)))
                {
                    var allTagMatchArticle = importantRows
                                                    .Where(a => String.IsNullOrEmpty(a.EnvironmentId) && String.IsNullOrEmpty(a.ComputerName)
                                                                    && String.IsNullOrEmpty(a.Source) && String.IsNullOrEmpty(a.Category)
                                                                    && String.IsNullOrEmpty(a.LogUser) && String.IsNullOrEmpty(a.LogName)
                                                                    && String.IsNullOrEmpty(a.LogType) && String.IsNullOrEmpty(a.MessageTextToken))
                                                    .Select(a => new ArticleIdTitle { articleTitle = a.Title, articleId = a.ArticleId })
                                                    .ToList();
                    if (allTagMatchArticle.Any())
                    {
                        articleIds.Add(allTagMatchArticle.First());
                    }
                }
                else
                {

                    var maxTagMatchArticle = KBtagMatch.Aggregate((l, r) => l.Value > r.Value ? l : r);

                    //Select Articles with similar tag match counts.
                    var selectArticles = KBtagMatch.Where(c => c.Value == maxTagMatchArticle.Value).ToList();

                    //Map Article ID to Title
                    if (selectArticles.Any())
                    {
                        foreach (var keyValuePair in selectArticles)
                        {
                            var selectedArticleTitle = importantRows.Where(a => a.ArticleId == keyValuePair.Key
                            )
                                .Select(a => new ArticleIdTitle { articleTitle = a.Title, articleId = a.ArticleId })
                                .ToList();
                            articleIds.Add(selectedArticleTitle.First());
                        }
                    }
                }


                if (articleIds.Any())
                {
                    eventLogData.articleIds = articleIds;
                }
            }
            // The entry is returned even when no tag row has its event id, with articleIds as it
            // was received.
            return new GetEventLogKBArticleResponse { success = true, eventLogData = eventLogData };

        }

        [LogAspect(typeof(LogAspectHandler))]
        public GetEventLogDataMessageResponse GetEventLogDataMessage(string eventLogDataId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, AdvancedEventViewerOperation.GetEventLogDataMessage);

            // Reads the message of a single entry by its id.
            var msg = B360Database.AEVDb.GetEventLogDataMessage(eventLogDataId);
            return new GetEventLogDataMessageResponse { success = true, message = msg };
        }

        [LogAspect(typeof(LogAspectHandler))]
        public static AdvancedEventViewerServiceResponse UpdateEventLogMonitoringFilter(EventLogMonitoringFilter eventLogMonitoringFilter,
           string environmentId)
        {
            // Static, so the check runs without an environment setting, and the environment is
            // chosen only by the environmentId argument.
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdvancedEventViewerOperation.UpdateEventLogMonitoringFilter);

            B360Database.AdminDb.UpdateEventLogMonitoringFilter(eventLogMonitoringFilter, environmentId);
            return new AdvancedEventViewerServiceResponse { success = true };
        }

        [LogAspect(typeof(LogAspectHandler))]
        public static GetEventLogMonitoringFilterResponse GetEventLogMonitoringFilter(string environmentId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdvancedEventViewerOperation.GetEventLogMonitoringFilter);

            var eventLogMonitoringFilter = B360Database.AdminDb.GetEventLogMonitoringFilter(environmentId);
            return new GetEventLogMonitoringFilterResponse { success = true, eventLogMonitoringFilter = eventLogMonitoringFilter };
        }

        [LogAspect(typeof(LogAspectHandler))]
        public GetAdvancedEventViewerServersResponse GetAdvancedEventViewerServers(BizTalkEnvironmentSetting environmentSetting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdvancedEventViewerOperation.GetAdvancedEventViewerServers);

            // The server list comes from the database for the passed setting, not from the
            // instance's settings.
            var serverCollection = B360Database.AdminDb.GetAdvancedEventViewerServers(environmentSetting);
            return new GetAdvancedEventViewerServersResponse { success = true, eventViewerServers = serverCollection };
        }

        /// <summary>
        /// Checks eight tag fields in a fixed order. An empty tag matches anything without
        /// counting. A non-empty tag must equal the entry's field, ignoring case, and then adds one
        /// to matchCount. A mismatch returns false at once, leaving a partial count. Every branch
        /// that doesn't return sets isAMatch, so reaching the end always yields true. Example: a
        /// row with only Source "X" and token "timeout", against an entry from source "x" whose
        /// message contains "Timeout", gives true with matchCount 2.
        /// </summary>
        [LogAspect(typeof(LogAspectHandler))]
        private bool IsTagMatchPositive(EventLogData serviceInstance, KBEventLogTagType matchedRow, out int matchCount)
        {
            bool isAMatch = false;
            matchCount = 0;
            
            //Environment ID
            if (string.IsNullOrEmpty(matchedRow.EnvironmentId))
            {
                isAMatch = true; //empty string, just skip    
            }
            else if (string.Compare(settings.id, matchedRow.EnvironmentId, StringComparison.OrdinalIgnoreCase) == 0)
            {
                isAMatch = true;
                matchCount++;
            }
            else
            {
                return false;
            }

            //Computer Name
            if (string.IsNullOrEmpty(matchedRow.ComputerName))
            {
                isAMatch = true; //empty string, just skip    
            }
            else if (string.Compare(serviceInstance.computer, matchedRow.ComputerName, StringComparison.OrdinalIgnoreCase) == 0)
            {
                isAMatch = true;
                matchCount++;
            }
            else
            {
                return false;
            }

            //Source
            if (string.IsNullOrEmpty(matchedRow.Source))
            {
                isAMatch = true; //empty string, just skip    
            }
            else if (string.Compare(serviceInstance.source, matchedRow.Source, StringComparison.OrdinalIgnoreCase) == 0)
            {
                isAMatch = true;
                matchCount++;
            }
            else
            {
                return false;
            }

            //Category
            if (string.IsNullOrEmpty(matchedRow.Category))
            {
                isAMatch = true; //empty string, just skip    
            }
            else if (string.Compare(serviceInstance.category, matchedRow.Category, StringComparison.OrdinalIgnoreCase) == 0)
            {
                isAMatch = true;
                matchCount++;
            }
            else
            {
                return false;
            }


            //LogUser
            if (string.IsNullOrEmpty(matchedRow.LogUser))
            {
                isAMatch = true; //empty string, just skip    
            }
            else if (string.Compare(serviceInstance.user, matchedRow.LogUser, StringComparison.OrdinalIgnoreCase) == 0)
            {
                isAMatch = true;
                matchCount++;
            }
            else
            {
                return false;
            }

            //LogName
            if (string.IsNullOrEmpty(matchedRow.LogName))
            {
                isAMatch = true; //empty string, just skip    
            }
            else if (string.Compare(serviceInstance.eventLog, matchedRow.LogName, StringComparison.OrdinalIgnoreCase) == 0)
            {
                isAMatch = true;
                matchCount++;
            }
            else
            {
                return false;
            }

            //LogType
            if (string.IsNullOrEmpty(matchedRow.LogType))
            {
                isAMatch = true; //empty string, just skip    
            }
            else if (string.Compare(serviceInstance.type, matchedRow.LogType, StringComparison.OrdinalIgnoreCase) == 0)
            {
                isAMatch = true;
                matchCount++;
            }
            else
            {
                return false;
            }

            //Message Text Token
            if (string.IsNullOrEmpty(matchedRow.MessageTextToken))
            {
                isAMatch = true; //empty string, just skip    
            }
            else if (!string.IsNullOrEmpty(serviceInstance.message) && serviceInstance.message.ToLower().Contains(matchedRow.MessageTextToken.ToLower()))
            {
                isAMatch = true;
                matchCount++;
            }
            else
            {
                return false;
            }

            return isAMatch;

        }

        [LogAspect(typeof(LogAspectHandler))]
        public EnableAdvancedEventViewerResponse EnableAdvancedEventViewer()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, AdvancedEventViewerOperation.EnableAdvancedEventViewer);

            // The environment-level flag is set first, then each server is enabled one by one.
            B360Database.AdminDb.EnableAdvancedEventViewer(settings);

            BizTalkGroupSettings bizTalkGroupSettings = new BizTalkGroupSettings(settings);
            List<string> bizTalkServers = bizTalkGroupSettings.GetBizTalkServerNames();
            List<string> sqlServers = bizTalkGroupSettings.GetSqlServerPhysicalNames();
            
            foreach (var server in bizTalkServers)
            {
                // BizTalk servers are registered with the BizTalk server type and the group's
                // physical SQL server names with the SQL type.
                B360Database.AdminDb.EnableAdvancedEventViewer(settings, server, AdvancedEventViewerMonitoringServerType.BizTalk);
            }

            foreach (var server in sqlServers)
            {
                B360Database.AdminDb.EnableAdvancedEventViewer(settings, server, AdvancedEventViewerMonitoringServerType.SQL);
            }

            // Servers set up for SQL alerts are enabled too. One that is already among the group's
            // SQL servers gets a second call with the same arguments.
            var SqlServers = B360Database.AdminDb.GetAlertConfiguredSQLServerName(settings);
            if (SqlServers != null)
            {
                // ToList takes a snapshot of the alert server names before the loop starts calling
                // the database.
                foreach (var server in SqlServers.ToList())
                {
                    B360Database.AdminDb.EnableAdvancedEventViewer(settings, server, AdvancedEventViewerMonitoringServerType.SQL);
                }
            }
            return new EnableAdvancedEventViewerResponse { success = true };
        }

        [LogAspect(typeof(LogAspectHandler))]
        public DisableAdvancedEventViewerResponse DisableAdvancedEventViewer()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, AdvancedEventViewerOperation.DisableAdvancedEventViewer);

            // Mirrors the enable path: the environment flag is cleared first, then the same three
            // server sources are disabled.
            B360Database.AdminDb.DisableAdvancedEventViewer(settings);

            BizTalkGroupSettings bizTalkGroupSettings = new BizTalkGroupSettings(settings);
            List<string> bizTalkServers = bizTalkGroupSettings.GetBizTalkServerNames();
            List<string> sqlServers = bizTalkGroupSettings.GetSqlServerPhysicalNames();

            foreach (var server in bizTalkServers)
            {
                B360Database.AdminDb.DisableAdvancedEventViewer(settings, server, AdvancedEventViewerMonitoringServerType.BizTalk);
            }

            foreach (var server in sqlServers)
            {
                B360Database.AdminDb.DisableAdvancedEventViewer(settings, server, AdvancedEventViewerMonitoringServerType.SQL);
            }

            var SqlServers = B360Database.AdminDb.GetAlertConfiguredSQLServerName(settings);
            if (SqlServers != null)
            {
                foreach (var server in SqlServers.ToList())
                {
                    B360Database.AdminDb.DisableAdvancedEventViewer(settings, server, AdvancedEventViewerMonitoringServerType.SQL);
                }
            }

            return new DisableAdvancedEventViewerResponse { success = true };
        }

        [LogAspect(typeof(LogAspectHandler))]
        public IsAdvancedEventViewerEnabledResponse IsAdvancedEventViewerEnabled()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, AdvancedEventViewerOperation
                .IsAdvancedEventViewerEnabled);

            // The flag is read fresh from the database for the instance's environment on every
            // call.
            return new IsAdvancedEventViewerEnabledResponse
            {
                success = true,
                IsEnabled = B360Database.AdminDb.IsAdvancedEventViewerEnabled(settings)
            };
        }

        [LogAspect(typeof(LogAspectHandler))]
        public static AdvancedEventViewerServiceResponse ManageAdvancedEventViewerServer(BizTalkEnvironmentSetting environmentSetting, 
            EventViewerServer eventViewerServer)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdvancedEventViewerOperation.ManageAdvancedEventViewerServer);
            AdvancedEventViewerMonitoringServerType serverType;
            // The parse result is ignored. Text that doesn't name a member leaves serverType at
            // the enum's default value, and parsing is case-sensitive.
            Enum.TryParse(eventViewerServer.serverType, out serverType);

            // Enabling one server also switches on the environment-level flag when it is off.
            // Disabling a server never clears the environment flag, even for the last enabled
            // server.
            bool isAdvancedEventViewerEnabled = B360Database.AdminDb.IsAdvancedEventViewerEnabled(environmentSetting);
            if (eventViewerServer.isEnabled)
            {
                if (!isAdvancedEventViewerEnabled)
                {
                    B360Database.AdminDb.EnableAdvancedEventViewer(environmentSetting);
                }
                // The per-server enable runs whether or not the environment flag was just switched
                // on.
                B360Database.AdminDb.EnableAdvancedEventViewer(environmentSetting, eventViewerServer.serverName, serverType);
            }
            else
            {
                B360Database.AdminDb.DisableAdvancedEventViewer(environmentSetting, eventViewerServer.serverName, serverType);
            }
            
            return new AdvancedEventViewerServiceResponse { success = true };
        }

        [LogAspect(typeof(LogAspectHandler))]
        public List<string> GetAllServersInGroup()
        {
            // Builds an ordered union: BizTalk servers, then group SQL servers, then
            // alert-configured SQL servers not already present. Duplicates inside the BizTalk list
            // itself are kept. Contains compares names exactly, so names differing only in case
            // both appear. Example: BizTalk [A, B], SQL [B, C] and alert [c] give [A, B, C, c].
            BizTalkGroupSettings bizTalkGroupSettings = new BizTalkGroupSettings(settings);
            List<string> bizTalkServers = bizTalkGroupSettings.GetBizTalkServerNames();
            var sqlServers = bizTalkGroupSettings.GetSqlServerPhysicalNames();

            var allServers = new List<string>();
            allServers.AddRange(bizTalkServers);
            // Each SQL name is checked against the list as it grows, so a name repeated in the SQL
            // list is added only once.
            foreach (var server in sqlServers.Where(s => !allServers.Contains(s)))
            {
                allServers.Add(server);
            }

            var SqlServers = B360Database.AdminDb.GetAlertConfiguredSQLServerName(settings);
            if (SqlServers != null)
            {
                foreach (var server in SqlServers.Where(s => !allServers.Contains(s)))
                {
                    allServers.Add(server);
                }
            }

            // The list is rebuilt on every call, so changes in group membership or alert
            // configuration show up immediately.
            return allServers;
        }
    }
}
