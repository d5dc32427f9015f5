/*
 * Reads ESB exception data for the one environment whose settings the constructor receives. Each
 * public method first looks up that environment's connection string through EsbExceptionDb. If
 * none is configured, it returns a response with success set to true, a null payload and an
 * informational warning. Otherwise it creates a fresh EsbExceptionDb for the call and wraps its
 * result. GetFaults also attaches knowledge-base articles to each fault: it loads the portal tags
 * and keeps those whose SourceId equals the fault code, scores each with IsArticleMatching, and
 * keeps the best-scoring articles or a fallback tag that has no criteria.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.IO.Compression;
using System.Data;
using System.Data.SqlClient;
using Ionic.Zip;
using System.Dynamic;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;


namespace Zalvofen.RenreTro.BusinessService.Main
{
    public class ESBManagementBusinessService
    {
        /// <summary>
        /// Shared by every "not configured" branch, where it is prefixed with
        /// TranslateString.cInformation and a colon to form the warning text.
        /// </summary>
        const string cConnectionToESBPortalDatabaseNotConfigured = "Connection to ESB Portal Database is not configured. Use Settings>ESB Exception Portal>Config";
        /// <summary>
        /// Its id is used in two ways: as the key for finding the connection string, and as the
        /// value tag EnvironmentId criteria are compared against in IsArticleMatching.
        /// </summary>
        readonly BizTalkEnvironmentSetting environmentSetting;

        public ESBManagementBusinessService(BizTalkEnvironmentSetting settings)
        {
            environmentSetting = settings;
        }

        /// <summary>
        /// Turns the composite filter into a where-clause string and passes it, with maxMatches, to
        /// the database query. Then it enriches each returned fault with matching articles before
        /// building the CSV download.
        /// </summary>
        public GetESBFaultsResponse GetFaults(CompositeFilter filter, int maxMatches)
        {
            string filterClause = CompositeFilter.GetWhereClauseString(filter);
            string environmentId = environmentSetting.id;
            string esbDbConnectionString = EsbExceptionDb.GetConnectionString(environmentId);
            // An unconfigured environment is reported as a success with null faults and no
            // download link, so callers must read the warnings to tell this apart from an empty
            // result.
            if (string.IsNullOrEmpty(esbDbConnectionString))
            {
                return new GetESBFaultsResponse()
                {
                    success = true,
                    faults = null,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(TranslateString.cInformation + ":" + cConnectionToESBPortalDatabaseNotConfigured)
                };
            }

            ESBFaults faults = new EsbExceptionDb(environmentId).GetFaults(filterClause, maxMatches);

            // Tags are loaded once per call and reused for every fault. A null result skips
            // article matching entirely, but the faults and CSV are still returned.
            var esbPortalDefinitiond = B360Database.KnowledgebaseDb.GetESBPortalTags();
            if (esbPortalDefinitiond != null)
            {
                foreach (var fault in faults)
                {
                    // Only tags whose SourceId equals this fault's code take part in scoring for
                    // this fault.
                    var esbPortalItems = esbPortalDefinitiond.Where(temp => fault.faultCode == temp.SourceId).ToList();

                    if (esbPortalItems.Any())
                    {
                        // Keyed by ArticleId, so Dictionary.Add throws ArgumentException if two
                        // matching tags for the same fault carry the same ArticleId.
                        Dictionary<string, int> articleMatchCount = new Dictionary<string, int>();
                        foreach (var esbPortalItem in esbPortalItems)
                        {
                            int articleMatchCountTemp;
                            // A tag is kept only if every criterion it sets matches this fault.
                            // The out count is the number of criteria it set, so it is read only
                            // when the result is true.
                            bool matchedArticle = IsArticleMatching(fault, esbPortalItem, out articleMatchCountTemp);
                            if (matchedArticle)
                            {
                                articleMatchCount.Add(esbPortalItem.ArticleId, articleMatchCountTemp);
                            }
                        }

                        RenreTro.BusinessService.EntityObjects.ArticleIds articleIds = new RenreTro.BusinessService.EntityObjects.ArticleIds();

                        //if all are zero, then no filtering applied, so simply add the first recomended article
                        if (articleMatchCount.All(temp => temp.Value == 0))
                        {
                            // Reached both when all kept counts are zero and when the dictionary
                            // is empty, because All is true on an empty sequence. A tag with every
                            // criterion empty always matches with a count of 0. So an empty
                            // dictionary means no such tag exists, this query finds nothing, and
                            // no article is added. Only the first unconstrained tag's article is
                            // taken.
                            var resultArr = esbPortalItems.Where(temp => string.IsNullOrEmpty(temp.EnvironmentId)
                            && string.IsNullOrEmpty(temp.ApplicationName)
                            && string.IsNullOrEmpty(temp.Category)
                            && string.IsNullOrEmpty(temp.Scope)
                            && string.IsNullOrEmpty(temp.ServiceName)
                            && string.IsNullOrEmpty(temp.ComputerName)
                            && string.IsNullOrEmpty(temp.FaultGenerator)
                            && string.IsNullOrEmpty(temp.FaultSeverity)
                            && string.IsNullOrEmpty(temp.FaultTextToken)
                            && string.IsNullOrEmpty(temp.ErrorMessageTextToken)
                            && string.IsNullOrEmpty(temp.ErrorType)
                            ).Select(temp => new ArticleIdTitle() { articleTitle = temp.Title, articleId = temp.ArticleId }).ToList();
                            if (resultArr.Any())
                            {
                                articleIds.Add(resultArr.First());
                            }
                        }
                        else
                        {
                            // The dictionary is non-empty here, because the empty case took the
                            // branch above. On ties the strict comparison keeps the later pair,
                            // but only the winning value is used next. For example, counts {A:2,
                            // B:3, C:3} give a maximum of 3.
                            var maxMatchItem = articleMatchCount.Aggregate((x, y) => x.Value > y.Value ? x : y);
                            // Collects every article that reaches the maximum, so in the example
                            // above both B and C are attached, in the dictionary's enumeration
                            // order.
                            var maxMatchItems = articleMatchCount.Where(temp => temp.Value == maxMatchItem.Value).ToList();

                            if (maxMatchItems.Any())
                            {

                                foreach (var maxMatchItemTemp in maxMatchItems)
                                {
                                    // The key came from one of these tags, so First always finds
                                    // an entry; the first tag with that ArticleId supplies the
                                    // title.
                                    var resultArr = esbPortalItems.Where(temp => temp.ArticleId == maxMatchItemTemp.Key
                                    ).Select(temp => new ArticleIdTitle() { articleTitle = temp.Title, articleId = temp.ArticleId }).ToList();
                                    articleIds.Add(resultArr.First());
                                }

                            }
                        }
                        // The fault's articleIds is only assigned when at least one article was
                        // chosen; otherwise the fault is left as the database returned it.
                        if (articleIds.Any())
                        {
                            fault.articleIds = articleIds;
                        }
                    }
                }
            }

            // The CSV is written from the same collection after articles were attached, and the
            // response carries its link.
            return new GetESBFaultsResponse() { success = true, faults = faults, downloadLink = ESBManagementDataService.WriteToCSV(faults) };
        }

        /// <summary>
        /// Returns the distinct values stored in the chosen fault column, copied into an
        /// ESBFaultFilterColumnValues list. It uses the same not-configured guard as the other
        /// queries.
        /// </summary>
        public GetESBFaultFilterColumnValuesResponse GetESBFaultFilterColumnValues(ESBFaultFilterColumn column)
        {
            string environmentId = environmentSetting.id;
            string esbDbConnectionString = EsbExceptionDb.GetConnectionString(environmentId);
            if (string.IsNullOrEmpty(esbDbConnectionString))
            {
                return new GetESBFaultFilterColumnValuesResponse()
                {
                    success = true,
                    esbFaultFilterColumnValues = null,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(TranslateString.cInformation + ":" + cConnectionToESBPortalDatabaseNotConfigured)
                };
            }

            List<string> result = new EsbExceptionDb(environmentId).GetDistinctESBFaultDataColumn(column);

            ESBFaultFilterColumnValues columnValues = new ESBFaultFilterColumnValues();
            columnValues.AddRange(result);

            return new GetESBFaultFilterColumnValuesResponse() { success = true, esbFaultFilterColumnValues = columnValues };
        }

        /// <summary>
        /// Fetches the exception details for one fault id, after the same connection-string guard.
        /// </summary>
        public GetESBFaultExceptionResponse GetESBFaultException(string faultId)
        {
            string environmentId = environmentSetting.id;
            string esbDbConnectionString = EsbExceptionDb.GetConnectionString(environmentId);
            if (string.IsNullOrEmpty(esbDbConnectionString))
            {
                return new GetESBFaultExceptionResponse()
                {
                    success = true,
                    esbFaultException = null,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(TranslateString.cInformation + ":" + cConnectionToESBPortalDatabaseNotConfigured)
                };
            }

            ESBFaultException esbFaultException = new EsbExceptionDb(environmentId).GetESBFaultException(faultId);

            return new GetESBFaultExceptionResponse() { success = true, esbFaultException = esbFaultException };
        }

        /// <summary>
        /// Fetches the message instances recorded for one fault id; an unconfigured environment
        /// yields null instances plus a warning.
        /// </summary>
        public GetESBFaultMessageInstancesResponse GetESBFaultMessageInstances(string faultId)
        {
            string environmentId = environmentSetting.id;
            string esbDbConnectionString = EsbExceptionDb.GetConnectionString(environmentId);
            if (string.IsNullOrEmpty(esbDbConnectionString))
            {
                return new GetESBFaultMessageInstancesResponse()
                {
                    success = true,
                    messageInstances = null,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(TranslateString.cInformation + ":" + cConnectionToESBPortalDatabaseNotConfigured)
                };
            }

            ESBFaultMessageInstances messageInstances = new EsbExceptionDb(environmentId).GetESBFaultMessageInstances(faultId);

            return new GetESBFaultMessageInstancesResponse() { success = true, messageInstances = messageInstances };
        }

        /// <summary>
        /// Takes a message id, not a fault id, and returns that message's context properties.
        /// </summary>
        public GetESBFaultMessageContextPropertiesResponse GetESBFaultMessageContextProperties(string messageId)
        {
            string environmentId = environmentSetting.id;
            string esbDbConnectionString = EsbExceptionDb.GetConnectionString(environmentId);
            if (string.IsNullOrEmpty(esbDbConnectionString))
            {
                return new GetESBFaultMessageContextPropertiesResponse()
                {
                    success = true,
                    contextProperties = null,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(TranslateString.cInformation + ":" + cConnectionToESBPortalDatabaseNotConfigured)
                };
            }

            ESBFaultMessageContextProperties contextProperties = new EsbExceptionDb(environmentId).GetESBMessageContextProperties(messageId);

            return new GetESBFaultMessageContextPropertiesResponse() { success = true, contextProperties = contextProperties };
        }



        /// <summary>
        /// Takes a message id and returns the stored message part. As in the other methods, success
        /// is true even when the environment is not configured.
        /// </summary>
        public GetESBFaultMessageContentResponse GetESBFaultMessageContent(string messageId)
        {
            string environmentId = environmentSetting.id;
            string esbDbConnectionString = EsbExceptionDb.GetConnectionString(environmentId);
            if (string.IsNullOrEmpty(esbDbConnectionString))
            {
                return new GetESBFaultMessageContentResponse()
                {
                    success = true,
                    messagePart = null,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings(TranslateString.cInformation + ":" + cConnectionToESBPortalDatabaseNotConfigured)
                };
            }

            ESBFaultMessagePart messageContent = new EsbExceptionDb(environmentId).GetESBFaultMessageContent(messageId);

            return new GetESBFaultMessageContentResponse() { success = true, messagePart = messageContent };
        }

        /// <summary>
        /// Each tag field that is set acts as a required criterion, and empty fields are ignored.
        /// The first unmet criterion returns false immediately, and every met criterion adds one to
        /// matchCount, up to 11. For example, a tag setting only ApplicationName and ErrorType that
        /// both match the fault gives true with a count of 2. retVal is never set to false, so
        /// reaching the end always means a match.
        /// </summary>
        bool IsArticleMatching(ESBFault esbFault, KBESBPortalTagType portalItem, out int matchCount)
        {
            // Assigned before any early return, as the out parameter requires. On a false return
            // it still holds the criteria counted so far.
            matchCount = 0;

            bool retVal = true;
            if (!string.IsNullOrEmpty(portalItem.EnvironmentId))
            {
                // Compares against this service's environment id rather than any field of the
                // fault, so the criterion holds or fails the same way for every fault in one call.
                if (string.Compare(environmentSetting.id, portalItem.EnvironmentId, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    retVal = true;
                    matchCount++;
                }
                else
                {
                    return false;
                }
            }


            if (!string.IsNullOrEmpty(portalItem.ApplicationName))
            {
                if (string.Compare(esbFault.application, portalItem.ApplicationName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    retVal = true;
                    matchCount++;
                }
                else
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(portalItem.Category))
            {
                if (string.Compare(esbFault.failureCategory, portalItem.Category, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    retVal = true;
                    matchCount++;
                }
                else
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(portalItem.Scope))
            {
                if (string.Compare(esbFault.scope, portalItem.Scope, StringComparison.OrdinalIgnoreCase) == 0)
                {
                   retVal = true;
                   matchCount++;
                }
                else
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(portalItem.ServiceName))
            {
                if (string.Compare(esbFault.serviceName, portalItem.ServiceName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                   retVal = true;
                   matchCount++;
                }
                else
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(portalItem.ComputerName))
            {
                if (string.Compare(esbFault.machineName, portalItem.ComputerName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    retVal = true;
                    matchCount++;
                }
                else
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(portalItem.FaultGenerator))
            {
                if (string.Compare(esbFault.faultGenerator, portalItem.FaultGenerator, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    retVal = true;
                    matchCount++;
                }
                else
                {
                    return false;
                }
            }

            // The numeric severity is formatted with the invariant culture and compared as text,
            // so a tag value must be written exactly as that number prints; a tag "02" does not
            // match severity 2.
            if (!string.IsNullOrEmpty(portalItem.FaultSeverity))
            {
                long faultSeverity = esbFault.faultSeverity;
                if (string.Compare(faultSeverity.ToString(CultureInfo.InvariantCulture), portalItem.FaultSeverity, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    retVal = true;
                    matchCount++;
                }
                else
                {
                    return false;
                }
            }

            // Text tokens are substring matches after lowercasing both sides. A fault with a null
            // or empty description fails whenever the tag sets a token.
            if (!string.IsNullOrEmpty(portalItem.FaultTextToken))
            {
                if (!string.IsNullOrEmpty(esbFault.faultDescription))
                {
                    if (esbFault.faultDescription.ToLower().Contains(portalItem.FaultTextToken.ToLower()))
                    {
                        retVal = true;
                        matchCount++;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Works like the description token, but is checked against the exception message.
            if (!string.IsNullOrEmpty(portalItem.ErrorMessageTextToken))
            {
                if (!string.IsNullOrEmpty(esbFault.exceptionMessage))
                {
                    if (esbFault.exceptionMessage.ToLower().Contains(portalItem.ErrorMessageTextToken.ToLower()))
                    {
                        retVal = true;
                        matchCount++;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // This is the last criterion; falling past it means every criterion the tag set was
            // satisfied.
            if (!string.IsNullOrEmpty(portalItem.ErrorType))
            {
                if (string.Compare(esbFault.errorType, portalItem.ErrorType, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    retVal = true;
                    matchCount++;
                }
                else
                {
                    return false;
                }
            }

            return retVal;
        }
    }
}
