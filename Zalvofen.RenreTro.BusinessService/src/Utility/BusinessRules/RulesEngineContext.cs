/*
 * Reads Business Rules Engine policies and vocabularies from the rule store and deployment
 * database, and maps them into BRE objects or exports them as a zip for download. The constructor
 * locates the rule engine database through the management database, opens the rule store and loads
 * recent deployment history once. GetAllPolicies builds a language parser for each published rule
 * set before mapping it, because MapPolicy, GetRules and MapRule read rule conditions and actions
 * through that shared parser. DownloadBREData writes published rule sets and vocabulary
 * definitions into a fresh folder, zips it and returns a URL to the zip.
 */
using Zalvofen.RenreTro.BusinessService.Managers.Database.Queries;
using System;
using System.Collections;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Microsoft.RuleEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Xml.Serialization;

namespace Zalvofen.RenreTro.BusinessService.Utility.BusinessRules
{
    class RulesEngineContext
    {
        readonly string ruleEngineDbSQLInstanceName;
        readonly string ruleEngineDbName;
        readonly RuleSetDeploymentDriver driver;
        /// <summary>
        /// Not readonly: GetVocabularyDefinitions replaces this store with a fresh one from the
        /// driver on every call, and later calls use the replacement.
        /// </summary>
        SqlRuleStore store;
        /// <summary>
        /// Holds the parser for the rule set currently being mapped, so MapRule only gives
        /// meaningful results after GetAllPolicies has set it for the same policy.
        /// </summary>
        RuleLanguageParser brlParser;
        readonly BizTalkRuleEngineDb ruleEngineDb;
        /// <summary>
        /// Filled once in the constructor and reused for every MapPolicy call, so deployments made
        /// after construction do not appear.
        /// </summary>
        readonly BREDeploymentHistoryCollection deploymentHistoryCollection;

        internal RulesEngineContext(BizTalkEnvironmentSetting settings)
        {
            // A null result means no rule engine database is registered in the management
            // database, and construction fails with an exception.
            var ruleEngineDbDetails = CommonQueries.GetRuleEngineDbDetails(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
            if (ruleEngineDbDetails == null)
            {
                throw new Exception("Looks like Business Rules Engine is not configured for this environment");
            }
            ruleEngineDbSQLInstanceName = ruleEngineDbDetails.SqlInstanceName;
            ruleEngineDbName = ruleEngineDbDetails.DatabaseName;
            driver = new RuleSetDeploymentDriver(ruleEngineDbSQLInstanceName, ruleEngineDbName);
            store = (SqlRuleStore)driver.GetRuleStore();
            ruleEngineDb = new BizTalkRuleEngineDb(ruleEngineDbSQLInstanceName, ruleEngineDbName);
            // The history request starts from the driver's current deployment token minus 500; for
            // a token of 1200 the call receives 700.
            long lastMonitoringToken = ((RuleSetDeploymentHistoryToken)driver.GetDeploymentHistoryToken()).Token;
            deploymentHistoryCollection = ruleEngineDb.GetDeploymentHistory(lastMonitoringToken - 500);
        }

        internal BREPolicyList GetAllPolicies()
        {
            var policies = new BREPolicyList();
            // Only published rule sets become policies; saved drafts are skipped entirely.
            foreach (var item in store.GetRuleSets(RuleStore.Filter.None))
            {
                if (item.Published)
                {
                    var brlContentAsBytes = store.GetRuleSetAsBrl(item);
                    // The BRL export comes back as bytes and is decoded as UTF-8 before the parser
                    // reads it.
                    var brlContentDecoded = System.Text.Encoding.UTF8.GetString(brlContentAsBytes);
                    BREPolicy policy;
                    try
                    {
                        //Create a parser object that has all the goods, see RuleLanguageParser.cs
                        brlParser = new RuleLanguageParser(brlContentDecoded, ruleEngineDbSQLInstanceName, ruleEngineDbName);

                        // The parser must be assigned before MapPolicy, because MapPolicy maps the
                        // rules, and each rule looks up its condition and actions in brlParser.
                        policy = MapPolicy(item);
                    }
                    catch (Exception excep)
                    {
                        // If parsing or rule mapping throws, the policy is mapped again without
                        // rules and still added, carrying the exception text so the caller can
                        // show it.
                        policy = MapPolicy(item, false);
                        policy.parsingException = excep.ToString();
                    }
                    policies.Add(policy);
                }
            }
            var h = new RuleSetDeploymentHistoryToken(3L);

            var result = driver.GetDeploymentHistory(h);

            //This line of code is intended as a hack. Previously the sort order was applied based on the published state of the policy
            //because of which, policies with same name were sometimes displayed in varied orders. This wasn't a problem, as this was the behavior
            //for the longest time, but if the user had a long list of policies with the majority of them in "not published" state then searching
            //was a problem (but a rare edge case).

            //Presently, this code re-arranges the sort-order to sort the policies based on name, and then sorting them further based on the major, minor revisions
            var policyReOrdered = policies.OrderBy(w => w.name).ThenBy(w => w.majorRevision).ThenBy(w => w.minorRevision);

            // OrderBy only yields a lazy sequence, so it is copied into a new BREPolicyList to
            // return the list type.
            BREPolicyList listToSend = new BREPolicyList();
            listToSend.AddRange(policyReOrdered);
            return listToSend;
        }

        internal BREVocabularyList GetAllVocabularies()
        {
            var vocInfoList = new BREVocabularyList();
            var vocabularies = store.GetVocabularies(RuleStore.Filter.None);
            foreach (VocabularyInfo item in vocabularies)
            {
                // Unlike policies, every vocabulary is listed, published or not; the name reads
                // like "Orders (Version : 1.2 (Published))".
                vocInfoList.Add(new BREVocabulary()
                {
                    description = item.Description,
                    name = string.Format("{0} (Version : {1}.{2} ({3}))", item.Name, item.MajorRevision, item.MinorRevision, item.Published ? "Published" : "NotPublished"),
                    majorRevision = item.MajorRevision,
                    minorRevision = item.MinorRevision,
                    modifiedBy = item.ModifiedBy,
                    modifiedTime = Helper.ConvertToUTCDateTimeString(item.ModifiedTime),
                    published = item.Published,
                    vocabularyDefinitionList = GetVocabularyDefinitions(item)
                });
            }
            return vocInfoList;
        }

        internal string DownloadBREData()
        {
            string zipFilePath, downloadUrl, destination;
            Guid fileGuid = Guid.NewGuid();
            // Creates an empty folder named after the new GUID and outputs the matching zip path
            // and download URL.
            destination = CreateDirectory(fileGuid.ToString(), out zipFilePath, out downloadUrl);
            foreach (var item in store.GetRuleSets(RuleStore.Filter.None))
            {
                if (item.Published)
                {
                    var brlContentAsBytes = store.GetRuleSetAsBrl(item);
                    var brlContentDecoded = System.Text.Encoding.UTF8.GetString(brlContentAsBytes);

                    // Each published rule set is saved as Name_Major_Minor.xml; for example Orders
                    // 1.2 becomes "Orders_1_2.xml".
                    File.WriteAllText(Path.Combine(destination, string.Format("{0}_{1}_{2}.xml", item.Name,item.MajorRevision, item.MinorRevision)), brlContentDecoded);
                }
            }
            // Vocabularies are exported whether published or not, unlike rule sets.
            var vocabularyInformation = store.GetVocabularies(RuleStore.Filter.None);


            List<Vocabulary> vocList = new List<Vocabulary>();
            foreach (VocabularyInfo item in vocabularyInformation)
            {
                vocList.Add(store.GetVocabulary(item));
            }

            List<string> dataList = new List<string>();
            foreach (var item in vocList)
            {
                foreach (VocabularyDefinition vd in item.Definitions)
                {
                    string display = GetDisplayData(vd);
                    // Each CSV line reads "vocabularyId;definitionId, display", where display is
                    // the definition's first format string or empty.
                    dataList.Add(String.Format("{0};{1}, {2}", item.Id, vd.Id, display));
                }
            }

            File.WriteAllLines(Path.Combine(destination, "VocabCSV.csv"), dataList.ToArray<string>());

            // The folder is zipped to the path from CreateDirectory, which sits beside the folder
            // and not inside it.
            ZipHelper.ZipFolder(zipFilePath, destination);

            
    
            // This is empty when there is no WCF web operation context, even though the zip was
            // still written.
            return downloadUrl;
        }

        private string GetDisplayData(VocabularyDefinition vd)
        {
            string output = string.Empty;


            // Returns only the first format string; a definition with none yields an empty string.
            foreach (FormatString f in vd.FormatStrings)
            {
                output = f.Format;
                break; // first be enough
            }

            return output;
        }

        BREVocabularyDefinitionList GetVocabularyDefinitions(VocabularyInfo vocInfo)
        {
            BREVocabularyDefinitionList bREVocabularyDefinitionList = new BREVocabularyDefinitionList();
            // Fetches a new store from the driver before reading the vocabulary, replacing the
            // shared field.
            store = (SqlRuleStore)driver.GetRuleStore();
            var vocabulary = store.GetVocabulary(vocInfo);
            foreach (VocabularyDefinition item in vocabulary.Definitions)
            {
                bREVocabularyDefinitionList.Add(new BREVocabularyDefinition() { name = item.Name, description = item.Description });
            }
            return bREVocabularyDefinitionList;
        }

        BRERuleList GetRules(RuleSetInfo rInfo)
        {
            BRERuleList breList = new BRERuleList();
            RuleSet rs = store.GetRuleSet(rInfo);
            // Rules is a dictionary, so each entry's Value is cast to Rule; the order of entries
            // is not relied on, as the list is sorted by name below.
            foreach (DictionaryEntry item in rs.Rules)
            {
                var r = (Rule)item.Value;
                breList.Add(MapRule(r));
            }

            //sorting the list items based on name as the rule list list was not getting displayed properly
            var newList = breList.OrderBy(w => w.name);
            BRERuleList retList = new BRERuleList();
            retList.AddRange(newList);
            return retList;
        }

        BREPolicyTracking GetTrackingConfig(RuleSetInfo rInfo)
        {
            // Copies the four tracking switches configured for this rule set into the BRE tracking
            // object.
            var trackConfig = driver.GetTrackingConfigForRuleSet(rInfo);
            return new BREPolicyTracking()
            {
                agendaUpdates = trackConfig.TrackAgendaUpdates,
                factActivity = trackConfig.TrackFactActivity,
                conditionEvaluation = trackConfig.TrackConditionEvaluation,
                ruleFirings = trackConfig.TrackRuleFirings,
            };
        }

        BREPolicy MapPolicy(RuleSetInfo rInfo, bool mapRules = true)
        {
            // Deployed takes precedence: a deployed rule set shows Deployed whether or not it is
            // published, otherwise Published or Saved.
            var state = rInfo.Published ? BREPolicyStatus.Published : BREPolicyStatus.Saved;
            if (driver.IsRuleSetDeployed(rInfo))
            {
                state = BREPolicyStatus.Deployed;
            }

            // The name match ignores case, both revisions must match exactly, and results are
            // newest first.
            var policyDeployHistories = deploymentHistoryCollection.Where(c => c.policyName.ToLower() == rInfo.Name.ToLower() && c.majorRevision == rInfo.MajorRevision && c.minorRevision == rInfo.MinorRevision).OrderByDescending(d => d.timestamp);
            BREDeploymentHistoryCollection trackedHistories = new BREDeploymentHistoryCollection();
            if (policyDeployHistories.Any())
            {
                // Keeps at most the five most recent deployment entries for this policy version.
                int i = 0;
                foreach (var item in policyDeployHistories)
                {
                    trackedHistories.Add(item);
                    i++;
                    if (i == 5)
                        break;
                }
            }

            var policy = new BREPolicy()
            {
                description = rInfo.Description,
                name = rInfo.Name,
                descriptiveName = string.Format("{0} (Version : {1}.{2} ({3}))", rInfo.Name, rInfo.MajorRevision, rInfo.MinorRevision, state.ToString()),
                majorRevision = rInfo.MajorRevision,
                minorRevision = rInfo.MinorRevision,
                modifiedBy = rInfo.ModifiedBy,
                modifiedTime = Helper.ConvertToUTCDateTimeString(rInfo.ModifiedTime),
                published = state,
                tracking = GetTrackingConfig(rInfo),
                deploymentHistory = trackedHistories,
            };
            // When mapRules is false, as in the parsing-failure path, rules stays unset and the
            // parser is not touched.
            if (mapRules)
            {
                policy.rules = GetRules(rInfo);
            }
            return policy;
        }

        BRERule MapRule(Rule r)
        {
            StringList actionList;
            // The condition is returned directly and the actions come back through the out
            // parameter, both found by rule name in the current brlParser.
            var c = brlParser.GetConditionActionDataByRuleName(r.Name, out actionList);
            return new BRERule()
            {
                name = r.Name,
                active = r.Active,
                priority = r.Priority,
                condition = c,
                action = actionList,
            };
        }

        private static string CreateDirectory(string fileGuid, out string zipFilePath, out string downloadUrl)
        {
            string basePath = System.Web.HttpRuntime.AppDomainAppPath;
            // Paths sit under the application root as Download\BRE\{guid}\ for the folder and
            // Download\BRE\{guid}.zip for the archive.
            string destination = string.Format("{0}\\Download\\BRE\\{1}\\", basePath, fileGuid);
            zipFilePath = string.Format("{0}\\Download\\BRE\\{1}.zip", basePath, fileGuid);

            // Any existing folder or zip with the same GUID is removed first so the export starts
            // from nothing.
            if (Directory.Exists(destination))
                Directory.Delete(destination, true);
            if (File.Exists(zipFilePath))
                File.Delete(zipFilePath);

            Directory.CreateDirectory(destination);
            downloadUrl = string.Empty;
            // A URL can only be built inside a WCF web request, where the base URI is available.
            if (System.ServiceModel.Web.WebOperationContext.Current != null)
            {
                string applicationAdrress = System.ServiceModel.Web.WebOperationContext.Current.IncomingRequest.UriTemplateMatch.BaseUri.AbsoluteUri;
                // Stripping the service path from the base URI leaves the application root, so the
                // URL points at Download/BRE/{guid}.zip beside it.
                applicationAdrress = applicationAdrress.Replace("Services.REST/RulesEngineService.svc", "");
                downloadUrl = string.Format("{0}Download/BRE/{1}.zip", applicationAdrress, fileGuid);
            }
            return destination;
        }
    }
}
