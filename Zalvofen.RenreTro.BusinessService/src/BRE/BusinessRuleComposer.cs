/*
 * Backs a web editor for BizTalk Business Rules Engine policies and keeps two copies of each
 * policy version. Draft BRL text lives in a SQL table keyed by environment, name and major/minor
 * version; compiled rule sets live in the engine's SqlRuleStore, reached through a deployment
 * driver set up once in the constructor. Reads merge the two copies, tag each version Saved,
 * Published or Deployed from the store and driver, and can be narrowed to what a BizTalk
 * application references. Before display, BRL is reshaped: encoded literals are decoded, rule
 * nodes are renamed, and nested branches are flattened for a Saxon XSLT template. Writes go to the
 * table first and then to the store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.ServiceModel.Web;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Managers.Database.Queries;
using Zalvofen.RenreTro.BusinessService.Utility;
using Microsoft.BizTalk.ExplorerOM;
using Microsoft.BizTalk.Operations;
using Microsoft.BizTalk.Pipeline;
using Microsoft.RuleEngine;
using Saxon.Api;

namespace Zalvofen.RenreTro.BusinessService.BRE
{
    /// <summary>
    /// Each instance is bound to one BizTalk environment. Every method reuses the store, driver,
    /// ExplorerOM catalog and deployment history captured in the constructor.
    /// </summary>
    public class BusinessRuleComposer
    {
        /// <summary>
        /// Server and database of the rule engine database, read from the management database in
        /// the constructor.
        /// </summary>
        private readonly string ruleEngineDbSQLInstanceName;
        private readonly string ruleEngineDbName;

        /// <summary>
        /// Deploys and undeploys versions and reports deployment state and tracking settings; every
        /// status check in this class asks it whether a version is deployed.
        /// </summary>
        private readonly RuleSetDeploymentDriver driver;
        /// <summary>
        /// Rule store used to read BRL and rule sets and to save, publish and remove them. It is
        /// assigned only in the constructor.
        /// </summary>
        private SqlRuleStore store;
        private readonly BizTalkRuleEngineDb ruleEngineDb;
        /// <summary>
        /// Deployment records fetched once in the constructor; GetPolicyEngineVersions picks up to
        /// five per version from this collection.
        /// </summary>
        private readonly BREDeploymentHistoryCollection deploymentHistoryCollection;
        private readonly BtsCatalogExplorer explorerOM;

        /// <summary>
        /// Read once, when the type is first used. A missing RenreTroConnectionString entry makes
        /// that first use fail with a type initialization error. Every draft-table query in the
        /// class opens its own connection from this string.
        /// </summary>
        private static readonly string RenreTroConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        /// <summary>
        /// Combined with breXSLTPath to find the template that GetPolicyRule reads on each call.
        /// With \XSLT appended, it is also the XSLT compiler's base URI.
        /// </summary>
        private static string basePath = AppDomain.CurrentDomain.BaseDirectory + @"\BRE";
        /// <summary>
        /// BRL namespace given to every rule, if, then, and, not and compare element that the
        /// flattening helpers create, so generated nodes carry the same names as nodes parsed from
        /// stored BRL.
        /// </summary>
        private readonly XNamespace ns = "http://schemas.microsoft.com/businessruleslanguage/2002";
        private readonly string breXSLTPath = @"\XSLT\BRETemplate.xslt";

        internal BusinessRuleComposer(BizTalkEnvironmentSetting settings)
        {
            // The management database records where the rule engine database lives. Without that
            // record there is no store to open, so construction stops here.
            RuleEngineDb _ruleEngineDb = CommonQueries.GetRuleEngineDbDetails(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
            if (_ruleEngineDb == null)
            {
                throw new Exception("Looks like Business Rules Engine is not configured for this environment");
            }
            // ExplorerOM connects to the management database with integrated security and a
            // seven-second timeout. It is used only to read which policies each BizTalk
            // application references.
            string _connectionString = ConstructConnectionString(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
            explorerOM = new BtsCatalogExplorer { ConnectionString = _connectionString };
            this.ruleEngineDbSQLInstanceName = _ruleEngineDb.SqlInstanceName;
            this.ruleEngineDbName = _ruleEngineDb.DatabaseName;
            // The store is taken from the driver, so reads, saves, publishes and deployments all
            // act on the same rule engine database.
            this.driver = new RuleSetDeploymentDriver(this.ruleEngineDbSQLInstanceName, this.ruleEngineDbName);
            this.store = (driver.GetRuleStore() as SqlRuleStore);
            this.ruleEngineDb = new BizTalkRuleEngineDb(ruleEngineDbSQLInstanceName, ruleEngineDbName);

            #region Deployment History

            // Deployment history is fetched here once and reused by every later call on this
            // instance.
            var latestRuleSetDeploymentHistoryToken = (RuleSetDeploymentHistoryToken)driver.GetDeploymentHistoryToken();
            long rPagedCount = latestRuleSetDeploymentHistoryToken.Token;
            this.deploymentHistoryCollection = ruleEngineDb.GetDeploymentHistory(rPagedCount - rPagedCount);

            #endregion
        }

        /// <summary>
        /// Lists the name read from each stored rule set's BRL ruleset element, with comments
        /// skipped while loading. The store holds one entry per version, so a policy with versions
        /// 1.0 and 1.1 appears twice. A BRL without a ruleset element or name attribute throws.
        /// </summary>
        internal BREPolicyEngineNameList GetAllPoliciesFromEngine(string environmentId)
        {
            BREPolicyEngineNameList policies = new BREPolicyEngineNameList();
            foreach (RuleSetInfo ruleSetInfo in store.GetRuleSets(RuleStore.Filter.All))
            {               
                byte[] brl = store.GetRuleSetAsBrl(ruleSetInfo);
                XmlReaderSettings settings = new XmlReaderSettings() { IgnoreComments = true };
                XDocument xmlDoc = XDocument.Load(XmlReader.Create(new MemoryStream(brl), settings));
                 
                 bool isRuleSetPuiblished = ruleSetInfo.Published;
                 bool isRuleSetDeployed = driver.IsRuleSetDeployed(ruleSetInfo);
                string xname = xmlDoc.XPathSelectElement("/*[local-name()='brl']/*[local-name()='ruleset']").Attribute("name").Value;
             
                policies.Add(xname);
            }
            return policies;
        }

        /// <summary>
        /// Returns one name per draft-table row for the environment, so a name repeats once per
        /// saved version. An environment with no rows gives an empty list.
        /// </summary>
        internal BREPolicyNameList GetAllPoliciesFromDb(string environmentId)
        {
            BREPolicyNameList policies = new BREPolicyNameList();
            using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("SELECT [Name] FROM [selvetro_rules_policies] WHERE [EnvironmentId] = @enviromentId", conn))
                {
                    cmd.Parameters.AddWithValue("@enviromentId", environmentId);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                string name = Convert.ToString(reader["Name"]);
                                policies.Add(name);
                            }
                        }
                    }
                }
            }
            return policies;
        }

        /// <summary>
        /// Keeps the engine policy names that the BizTalk application references. Each application
        /// policy is matched case-insensitively against the engine list, and the engine's spelling
        /// is added. An application that references two versions of a policy adds its name twice.
        /// </summary>
        internal BREPolicyNameList GetPoliciesForApplication(string environmentId, string applicationName)
        {
            BREPolicyEngineNameList policiesFromEngine = GetAllPoliciesFromEngine(environmentId);
            BREPolicyNameList policies = new BREPolicyNameList();
            Microsoft.BizTalk.ExplorerOM.Application application = explorerOM.Applications[applicationName];
            BREPolicyList bREPolicyLists = new BREPolicyList();
            if (application.Transforms != null)
            {
                foreach (Microsoft.BizTalk.ExplorerOM.Policy policy in application.Policies)
                {
                    // Example: application policy OrderRules matches the engine names orderrules
                    // and OrderRules alike, and the first one in store order is kept.
                    var matchFound = policiesFromEngine.Where(c => (policy.Name.ToLower() == c.ToLower())).ToList();
                    if (matchFound.Any())
                    {
                        policies.Add(matchFound.First()); 
                    }
                }
            }
            return policies;
        }

        /// <summary>
        /// Same matching as GetPoliciesForApplication, but against the environment's draft table. A
        /// policy that exists only in the engine and was never saved here is left out.
        /// </summary>
        internal BREPolicyNameList GetPoliciesForApplicationFromDb(string environmentId, string applicationName)
        {
            BREPolicyNameList policiesFromDb = GetAllPoliciesFromDb(environmentId);
            BREPolicyNameList policies = new BREPolicyNameList();
            Microsoft.BizTalk.ExplorerOM.Application application = explorerOM.Applications[applicationName];
            BREPolicyList bREPolicyLists = new BREPolicyList();
            if (application.Transforms != null)
            {
                foreach (Microsoft.BizTalk.ExplorerOM.Policy policy in application.Policies)
                {
                    var matchFound = policiesFromDb.Where(c => (policy.Name.ToLower() == c.ToLower())).ToList();
                    if (matchFound.Any())
                    {
                        policies.Add(matchFound.First());
                    }
                }
            }
            return policies;
        }

        /// <summary>
        /// Builds one entry per draft row of the policy, reading the version from the row's BRL
        /// rather than from the table columns. Status comes from the engine rule set with the same
        /// name and version: Published or Saved from the store flag, overridden by Deployed when
        /// the driver reports it deployed. Drafts with no engine match stay Saved.
        /// </summary>
        internal BREPolicyVersionsList GetPolicyVersions(string policyName, string environmentId)
        {
            BREPolicyVersionsList breVersionList = new BREPolicyVersionsList();
            using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("SELECT [brl] FROM [selvetro_rules_policies] WHERE [EnvironmentId] = @enviromentId and [Name] = @policyName", conn))
                {
                    cmd.Parameters.AddWithValue("@enviromentId", environmentId);
                    cmd.Parameters.AddWithValue("@policyName", policyName);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                BREVersion breVersion = new BREVersion();
                                XDocument xDocument = XDocument.Load(XmlReader.Create(new MemoryStream(Encoding.UTF8.GetBytes(Convert.ToString(reader["brl"])))));
                                // A missing version element or a non-numeric major or minor throws
                                // and aborts the whole list, not just this row.
                                breVersion.versionMajor = int.Parse(xDocument.XPathSelectElement("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='version']").Attribute("major").Value);
                                breVersion.versioMinor = int.Parse(xDocument.XPathSelectElement("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='version']").Attribute("minor").Value);
                                BREPolicyStatus policyStatus = BREPolicyStatus.Saved;
                                // Business Rule Composer Changes. Fix for: Unable to click the Publish button for same published policy version with different major and minor versions
                                // Added Major and Minor versions as condition
                                foreach (RuleSetInfo ruleSetInfo in store.GetRuleSets(RuleStore.Filter.All))
                                {
                                    // Every store rule set is loaded and parsed again for each
                                    // draft row, so the cost grows with rows times rule sets. The
                                    // name match below is case-sensitive, unlike the application
                                    // filters.
                                    byte[] brl = store.GetRuleSetAsBrl(ruleSetInfo);
                                    XmlReaderSettings settings = new XmlReaderSettings() { IgnoreComments = true };

                                    XDocument engineXmlDoc = XDocument.Load(XmlReader.Create(new MemoryStream(brl), settings));
                                    string name = engineXmlDoc.XPathSelectElement("/*[local-name()='brl']/*[local-name()='ruleset']").Attribute("name").Value;
                                    int major = int.Parse(engineXmlDoc.XPathSelectElement("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='version']").Attribute("major").Value);
                                    int minor = int.Parse(engineXmlDoc.XPathSelectElement("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='version']").Attribute("minor").Value);

                                    if (name == policyName && breVersion.versionMajor == major && breVersion.versioMinor == minor)
                                    {
                                        policyStatus = (ruleSetInfo.Published) ? BREPolicyStatus.Published : BREPolicyStatus.Saved;
                                        if (driver.IsRuleSetDeployed(ruleSetInfo))
                                        {
                                            policyStatus = BREPolicyStatus.Deployed;
                                        }
                                        // The first engine entry with the same name and version
                                        // decides the status, and the scan stops there.
                                        break;
                                    }
                                }
                                breVersion.status = policyStatus.ToString();
                                // Label shown to the user. Example: major 1, minor 2 and a
                                // deployed rule set give "Version 1.2 Deployed".
                                breVersion.name = "Version " + breVersion.versionMajor.ToString() + "." + breVersion.versioMinor.ToString() + " " + breVersion.status;
                                breVersionList.Add(breVersion);
                            }
                        }
                    }
                }
            }
            return breVersionList;
        }
        /// <summary>
        /// Lists every store version whose name equals policyName exactly, taking the version
        /// numbers from the store entry. Published or deployed versions also carry their tracking
        /// settings. Each version gets up to five deployment-history records.
        /// </summary>
        internal BREPolicyVersionsList GetPolicyEngineVersions(string policyName, string environmentId)
        {
            BREPolicyVersionsList breVersionList = new BREPolicyVersionsList();

            foreach (RuleSetInfo ruleSet in store.GetRuleSets(RuleStore.Filter.All))
            {
                if (ruleSet.Name == policyName)
                {
                    BREVersion breVersion = new BREVersion();
                    byte[] brl = store.GetRuleSetAsBrl(ruleSet);
                    XmlReaderSettings settings = new XmlReaderSettings() { IgnoreComments = true };
                    XDocument engineXmlDoc = XDocument.Load(XmlReader.Create(new MemoryStream(brl), settings));
                    BREPolicyStatus policyStatus = (ruleSet.Published) ? BREPolicyStatus.Published : BREPolicyStatus.Saved;

                    if (driver.IsRuleSetDeployed(ruleSet))
                    {
                        policyStatus = BREPolicyStatus.Deployed;
                    }

                    breVersion.versionMajor = ruleSet.MajorRevision;
                    breVersion.versioMinor = ruleSet.MinorRevision;
                    breVersion.status = policyStatus.ToString();
                    breVersion.name = "Version " + ruleSet.MajorRevision.ToString() + "." + ruleSet.MinorRevision.ToString() + " " + breVersion.status;
                    breVersionList.Add(breVersion);
                    // Tracking is read only for published or deployed versions, so a saved version
                    // has no tracking object.
                    if (policyStatus == BREPolicyStatus.Deployed || policyStatus == BREPolicyStatus.Published)
                    {
                        breVersion.tracking = GetTrackingConfig(ruleSet);
                    }

                    // History is matched on the name ignoring case plus the exact version and
                    // sorted newest first, so the loop below keeps the five most recent records.
                    IOrderedEnumerable<BREDeploymentHistory> breDeploymentHistory = deploymentHistoryCollection.Where(c => (c.policyName.ToLower() == ruleSet.Name.ToLower() && c.majorRevision == ruleSet.MajorRevision && c.minorRevision == ruleSet.MinorRevision)).OrderByDescending(d => d.timestamp);

                    BREDeploymentHistoryCollection breDeploymentHistoryCollection = new BREDeploymentHistoryCollection();
                    if (breDeploymentHistory.Any())
                    {
                        int i = 0;
                        foreach (var item in breDeploymentHistory)
                        {
                            breDeploymentHistoryCollection.Add(item);
                            i++;
                            // Stops after the fifth record. A version with three records gets all
                            // three, and one with none gets an empty collection rather than null.
                            if (i == 5)
                            {
                                break;
                            }
                        }
                    }

                    breVersion.deploymentHistory = breDeploymentHistoryCollection;
                }
            }
            return breVersionList;
        }

        /// <summary>
        /// Narrows GetPolicyEngineVersions to the versions the BizTalk application references. For
        /// each application policy whose name equals policyName ignoring case, the engine version
        /// with the same major and minor is added. Example: the application holds 1.1 and the
        /// engine has 1.0 and 1.1, so only 1.1 is returned.
        /// </summary>
        internal BREPolicyVersionsList GetApplicationPolicyVersionsFromEngine(string environmentId, string policyName, string applicationName)
        {
            BREPolicyVersionsList engineVersions = GetPolicyEngineVersions(policyName, environmentId);
            BREPolicyVersionsList breVersionList = new BREPolicyVersionsList();
            Microsoft.BizTalk.ExplorerOM.Application application = explorerOM.Applications[applicationName];
            if (application.Transforms != null)
            {
                foreach (Microsoft.BizTalk.ExplorerOM.Policy policy in application.Policies)
                {
                    var matchFound = engineVersions.Where(c => (policy.Name.ToLower() == policyName.ToLower() && policy.MajorRevision == c.versionMajor && policy.MinorRevision == c.versioMinor)).ToList();
                    if (matchFound.Any())
                    {
                        breVersionList.Add(matchFound.First());
                    }
                }
            }
            return breVersionList;
        }

        /// <summary>
        /// Same filter applied to the draft versions from GetPolicyVersions, so each result carries
        /// the status derived there.
        /// </summary>
        internal BREPolicyVersionsList GetApplicationPolicyVersionsFromDb(string environmentId, string policyName, string applicationName)
        {
            BREPolicyVersionsList dbVersions = GetPolicyVersions(policyName, environmentId);
            BREPolicyVersionsList breVersionList = new BREPolicyVersionsList();
            Microsoft.BizTalk.ExplorerOM.Application application = explorerOM.Applications[applicationName];
            if (application.Transforms != null)
            {
                foreach (Microsoft.BizTalk.ExplorerOM.Policy policy in application.Policies)
                {
                    var matchFound = dbVersions.Where(c => (policy.Name.ToLower() == policyName.ToLower() && policy.MajorRevision == c.versionMajor && policy.MinorRevision == c.versioMinor)).ToList();
                    if (matchFound.Any())
                    {
                        breVersionList.Add(matchFound.First());
                    }
                }
            }
            return breVersionList;
        }

        /// <summary>
        /// Returns the version in up to two forms, each annotated for the editor: first any draft
        /// rows for policyName, then the engine's BRL when the store has it. The store is read
        /// under oldName when that is given, while the table is always queried under policyName.
        /// Each document gets a status attribute on its version element, decoded literals and
        /// renamed rule nodes.
        /// </summary>
        internal List<XDocument> GetSpecificPolicy(string environmentId, string oldName, string policyName, string versionMajor, string versionMinor)
        {
            List<XDocument> policies = new List<XDocument>();
            // Both version strings must parse as integers; anything else throws before any lookup.
            int major = int.Parse(versionMajor);
            int minor = int.Parse(versionMinor);
            // Business Rule Composer Changes. Fix for Unable to save the policy in published state
            // Now getting ruleset based on old name not new name.
            RuleSetInfo engineruleSet = new RuleSetInfo(!string.IsNullOrEmpty(oldName) ? oldName : policyName, major, minor);
            // A null result means the store has no copy, and no engine document is added below.
            byte[] brl = store.GetRuleSetAsBrl(engineruleSet);

            // Unknown means no status has been found yet. The variable is shared by both halves,
            // so when a draft row matched a store entry, the engine copy reuses that status
            // instead of looking it up again.
            BREPolicyStatus policyStatus = BREPolicyStatus.Unknown;
            using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("SELECT [brl] from [dbo].[selvetro_rules_policies] WHERE [EnvironmentId] = @enviromentId AND [Name] = @name AND [VersionMajor] = @versionMajor AND [VersionMinor] = @versionMinor", conn))
                {
                    cmd.Parameters.AddWithValue("@enviromentId", environmentId);
                    cmd.Parameters.AddWithValue("@name", policyName);
                    cmd.Parameters.AddWithValue("@versionMajor", versionMajor);
                    cmd.Parameters.AddWithValue("@versionMinor", versionMinor);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // The draft text is turned into UTF-8 bytes so XmlReader can load
                                // it; unlike the engine BRL, its comments are kept.
                                XDocument xDocument = XDocument.Load(XmlReader.Create(new MemoryStream(Encoding.UTF8.GetBytes(Convert.ToString(reader["brl"])))));
                                XElement xElement = xDocument.XPathSelectElement("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='version']");
                                string name = xDocument.XPathSelectElement("/*[local-name()='brl']/*[local-name()='ruleset']").Attribute("name").Value;
                                int dbMajor = int.Parse(xDocument.XPathSelectElement("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='version']").Attribute("major").Value);
                                int dbMinor = int.Parse(xDocument.XPathSelectElement("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='version']").Attribute("minor").Value);
                                foreach (RuleSetInfo ruleSetInfo in store.GetRuleSets(RuleStore.Filter.All))
                                {
                                    // Matches on the name and version read from the draft BRL, not
                                    // on the request parameters.
                                    if (ruleSetInfo.Name == name && ruleSetInfo.MajorRevision == dbMajor && ruleSetInfo.MinorRevision == dbMinor)
                                    {
                                        policyStatus = (ruleSetInfo.Published) ? BREPolicyStatus.Published : BREPolicyStatus.Saved;
                                        if (driver.IsRuleSetDeployed(ruleSetInfo))
                                        {
                                            policyStatus = BREPolicyStatus.Deployed;
                                        }
                                        xElement.Add(new XAttribute("status", policyStatus.ToString()));
                                        break;
                                    }
                                }
                                // A draft with no engine counterpart is reported as Saved.
                                if (policyStatus == BREPolicyStatus.Unknown)
                                {
                                    policyStatus = BREPolicyStatus.Saved;
                                    xElement.Add(new XAttribute("status", policyStatus.ToString()));
                                }
                                foreach (XElement item in xDocument.Root.Descendants())
                                {
                                    // An element with an encoding attribute holds a base64
                                    // BinaryFormatter payload. Its text is replaced by the
                                    // deserialized value's string form, for example an enum member
                                    // name, and the original base64 is kept in encodedValue. An
                                    // empty payload gives empty text, because DeSerializeBase64
                                    // returns null and Convert.ToString of null yields an empty
                                    // string.
                                    if (item.Attribute("encoding") != null)
                                    {
                                        string enodedValue = item.Value;
                                        // The object initializer sets Position on the MemoryStream
                                        // before the StreamReader reads it. The round trip through
                                        // UTF-8 returns the same text.
                                        string value = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(Convert.ToString(DeSerializeBase64(enodedValue))))
                                        {
                                            Position = 0
                                        }).ReadToEnd();
                                        item.SetValue(value);
                                        item.Add(new XAttribute("encodedValue", enodedValue));
                                    }

                                    // Handles a class reference with no encoded value. The class
                                    // binding with the same ref supplies the namespace and
                                    // assembly, forming a name such as "Ns.Status, Asm". When
                                    // IsCompatible does not find a value type under that name,
                                    // encode="true" is added.
                                    if (item.Attribute("classref") != null && item.Attribute("encoding") == null)
                                    {
                                        foreach (XElement subItem in item.Document.XPathSelectElements("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='bindings']").Descendants())
                                        {
                                            if ((subItem.Attribute("class") != null) && (subItem.Attribute("ref").Value == item.Attribute("classref").Value))
                                            {
                                                if (!IsCompatible(subItem.Element(subItem.Name.Namespace + "namespace").Value + "." + item.Attribute("classref").Value + ", " + subItem.Element(subItem.Name.Namespace + "assembly").Value))
                                                {
                                                    item.Add(new XAttribute("encode", true));
                                                }

                                            }
                                        }
                                    }
                                }
                                // Branches are rewritten for the editor. then, else and else_then
                                // children go through filterThen, which renames every child. if
                                // and else_if children go through filterXMLrule, which renames
                                // only logical and predicate nodes.
                                IEnumerable<XElement> ifRules = xDocument.XPathSelectElements("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='rule']/*[local-name()='if']");
                                IEnumerable<XElement> thenRules = xDocument.XPathSelectElements("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='rule']/*[local-name()='then']");
                                IEnumerable<XElement> else_thenRules = xDocument.XPathSelectElements("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='rule']/*[local-name()='else_then']");
                                IEnumerable<XElement> else_ifRules = xDocument.XPathSelectElements("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='rule']/*[local-name()='else_if']");
                                IEnumerable<XElement> elseRules = xDocument.XPathSelectElements("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='rule']/*[local-name()='else']");
                                // Modified code for UJ-731
                                filterThen(thenRules.Elements());
                                filterThen(elseRules.Elements());
                                filterThen(else_thenRules.Elements());
                                filterXMLrule(ifRules.Elements());
                                filterXMLrule(else_ifRules.Elements());
                                policies.Add(xDocument);
                            }
                        }
                    }
                }
            }
            // The engine copy comes after the drafts, so a caller that takes the first entry gets
            // the draft when one exists.
            if (brl != null)
            {
                XmlReaderSettings settings = new XmlReaderSettings() { IgnoreComments = true };
                XDocument engineXmlDoc = XDocument.Load(XmlReader.Create(new MemoryStream(brl), settings));
                XElement xElement = engineXmlDoc.XPathSelectElement("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='version']");
                // Looked up only when no draft row already set the status. If the store lists no
                // entry with this name and version, Unknown is written as is.
                if (policyStatus == BREPolicyStatus.Unknown)
                {
                    foreach (RuleSetInfo ruleSetInfo in store.GetRuleSets(RuleStore.Filter.All))
                    {
                        if (ruleSetInfo.Name == engineruleSet.Name && ruleSetInfo.MajorRevision == engineruleSet.MajorRevision && ruleSetInfo.MinorRevision == engineruleSet.MinorRevision)
                        {
                            policyStatus = (ruleSetInfo.Published) ? BREPolicyStatus.Published : BREPolicyStatus.Saved;
                            if (driver.IsRuleSetDeployed(ruleSetInfo))
                            {
                                policyStatus = BREPolicyStatus.Deployed;
                            }
                            break;
                        }
                    }
                }
                xElement.Add(new XAttribute("status", policyStatus.ToString()));
                foreach (XElement item in engineXmlDoc.Root.Descendants())
                {
                    if (item.Attribute("encoding") != null)
                    {
                        string enodedValue = item.Value;
                        string value = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(Convert.ToString(DeSerializeBase64(enodedValue))))
                        {
                            Position = 0
                        }).ReadToEnd();
                        item.SetValue(value);
                        item.Add(new XAttribute("encodedValue", enodedValue));
                    }

                    // Same class-reference check as for drafts, searching this document's own
                    // bindings section.
                    if (item.Attribute("classref") != null && item.Attribute("encoding") == null)
                    {
                        foreach (XElement subItem in engineXmlDoc.XPathSelectElements("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='bindings']").Descendants())
                        {
                            if ((subItem.Attribute("class") != null) && (subItem.Attribute("ref").Value == item.Attribute("classref").Value))
                            {
                                if (!IsCompatible(subItem.Element(subItem.Name.Namespace + "namespace").Value + "." + item.Attribute("classref").Value + ", " + subItem.Element(subItem.Name.Namespace + "assembly").Value))
                                {
                                    item.Add(new XAttribute("encode", true));
                                }

                            }
                        }
                    }
                }
                IEnumerable<XElement> ifRules = engineXmlDoc.XPathSelectElements("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='rule']/*[local-name()='if']");
                IEnumerable<XElement> thenRules = engineXmlDoc.XPathSelectElements("/*[local-name()='brl']/*[local-name()='ruleset']/*[local-name()='rule']/*[local-name()='then']");
                // Engine action children are renamed to element, with the original name kept in a
                // name attribute. This goes one level deep only, so nested branches inside actions
                // keep their names, unlike the filterThen pass used for drafts.
                var elements = from e in thenRules.Elements() select e;
                foreach (XElement element in elements)
                {
                    XAttribute xElementName = new XAttribute("name", element.Name.LocalName);
                    element.Add(xElementName);
                    element.Name = "element";
                }

                filterXMLrule(ifRules.Elements());
                policies.Add(engineXmlDoc);
            }
            return policies;
        }

        /// <summary>
        /// Renders one rule of a policy version through the XSLT template. It takes the first
        /// document from GetSpecificPolicy, meaning the draft when one exists and the engine copy
        /// otherwise, and appends every vocabulary element to its root. It then flattens only the
        /// named rule and runs the template with Saxon. Returns an empty string when neither copy
        /// exists.
        /// </summary>
        internal string GetPolicyRule(string environmentId, string policyName, string policyMajorVersion, string policyMinorVersion, string ruleName)
        {
            // The template is read from disk on every call; a missing file throws before any
            // policy is read.
            string stylesheet = File.ReadAllText(basePath + breXSLTPath);
            string policyXML = string.Empty;
            var policies = GetSpecificPolicy(environmentId, "", policyName, policyMajorVersion, policyMinorVersion);
            var outputSb = new StringWriter();
            if (policies.Count > 0)
            {
                Processor processor = new Processor();
                var policy = new XDocument();
                policy = policies[0];
                var vocabularyXml = GetAllVocabularies();
                // Each vocabulary element already belongs to vocabularyXml, so Add puts a copy
                // into the policy.
                foreach (XElement element in vocabularyXml.Root.Elements())
                {
                    policy.Root.Add(element);
                }
                // The policy is passed on as text with its namespace declarations removed by
                // ProcessRuleForTransform, so the stylesheet sees unqualified element names.
                policyXML = ProcessRuleForTransform(policy.ToString(), ruleName);
                DocumentBuilder builder = processor.NewDocumentBuilder();
                builder.BaseUri = new Uri("file://");
                XdmNode source = builder.Build(new StringReader(policyXML));
                XsltCompiler compiler = processor.NewXsltCompiler();
                compiler.BaseUri = new Uri(basePath + "\\XSLT");
                XsltTransformer transformer = compiler.Compile(new StringReader(stylesheet)).Load();
                transformer.InitialContextNode = source;
                // Disposing the StringWriter does not clear its buffer, so the output is still
                // returned by ToString at the end.
                using (outputSb)
                {
                    Serializer serializer = processor.NewSerializer();
                    serializer.SetOutputWriter(outputSb);
                    transformer.Run(serializer);
                }
            }
            return outputSb.ToString();
        }

        /// <summary>
        /// Exports every vocabulary in the store into one BRL document through the converter. It
        /// then annotates each formatstring argument's definition link with the type and display
        /// text of the definition it points to. GetPolicyRule appends the resulting elements to a
        /// policy before the transform.
        /// </summary>
        internal XDocument GetAllVocabularies()
        {
            BREVocabularyList breVocabularyLists = new BREVocabularyList();
            VocabularyInfoCollection vocabularies = store.GetVocabularies(RuleStore.Filter.All);
            BusinessRulesLanguageConverter converter = new BusinessRulesLanguageConverter();

            MemoryStream storage = new MemoryStream();
            VocabularyDictionary vocabDictionary = new VocabularyDictionary();

            foreach (VocabularyInfo vocabularyInfo in vocabularies)
            {
                vocabDictionary.Add(store.GetVocabulary(vocabularyInfo));
            }

            // Save fills storage; its bytes are copied into a fresh stream positioned at zero, so
            // the reader starts at the beginning.
            converter.Save(storage, vocabDictionary, null);

            MemoryStream stream = new MemoryStream(storage.ToArray());
            stream.Seek(0, SeekOrigin.Begin);
            XmlReaderSettings settings = new XmlReaderSettings() { IgnoreComments = true };
            XDocument vocabularyXml = XDocument.Load(XmlReader.Create(new StreamReader(stream), settings));

            // ToList takes a snapshot of the argument elements before any of them are changed.
            foreach (var item in vocabularyXml.XPathSelectElements("/*[local-name()='brl']/*[local-name()='vocabulary']/*[local-name()='vocabularydefinition']/*[local-name()='formatstring']/*[local-name()='argument']").ToList())
            {
                foreach (var subItem in item.Elements())
                {
                    string id = (subItem.Attribute("definition") != null) ? subItem.Attribute("definition").Value : "";
                    // Finds the definition anywhere in the document by its id attribute; when none
                    // matches, the argument is left unchanged.
                    XElement vocab = vocabularyXml.Root.XPathSelectElement("//*[@id='" + id + "']");
                    if (vocab != null)
                    {
                        // A definition named "halt choices" is treated as a set. Each set value
                        // adds one child element giving the name and type of its linked literal
                        // definition, plus the vocabulary and definition ids.
                        if (vocab.Attribute("name").Value == "halt choices")
                        {
                            // To identify the status value in xml
                            foreach (var element in vocab.Element(vocab.Name.Namespace + "setdefinition").Elements().ToList())
                            {
                                string definition = element.Element(vocab.Name.Namespace + "valuedefinitionlink").Attribute("definition").Value;
                                string vocabulary = element.Element(vocab.Name.Namespace + "valuedefinitionlink").Attribute("vocabulary").Value;
                                // Every set value must link to a literal definition in this
                                // document; a missing one throws.
                                XElement fieldDef = vocabularyXml.Root.XPathSelectElement("//*[@id='" + definition + "']");
                                string argName = fieldDef.Attribute("name").Value;
                                string argType = fieldDef.Element(fieldDef.Name.Namespace + "literaldefinition").Attribute("type").Value;
                                subItem.Add(new XElement("element", new XAttribute("argName", argName), new XAttribute("argType", argType), new XAttribute("argUri", vocabulary), new XAttribute("argElement", definition)));
                            }
                        }
                        else
                        {

                            // To shortintize the additional xml informtion in outer xml for formatstring contents
                            // Fix for Defect AIO-118 'Editing relationship vocabularies after getting the vocabularies list'
                            string argType = string.Empty;
                            // Other definitions get argType from their literal definition's type
                            // and argName from their own formatstring text; either stays empty
                            // when that part is absent.
                            string argName = string.Empty;
                            XElement tempXElement = vocab.Element(vocab.Name.Namespace + "literaldefinition");
                            XElement formatStringElement = vocab.Element(vocab.Name.Namespace + "formatstring");

                            if (tempXElement != null)
                            {
                                XAttribute typeAttribute = tempXElement.Attribute("type");
                                argType = (typeAttribute != null) ? typeAttribute.Value : "";
                            }

                            if (formatStringElement != null)
                            {
                                XAttribute valueAttr = formatStringElement.Attribute("string");
                                argName = (valueAttr != null) ? valueAttr.Value : "";
                            }

                            XAttribute xElementArg = new XAttribute("argType", argType);
                            subItem.Add(xElementArg);
                            XAttribute xElement = new XAttribute("argName", argName);
                            subItem.Add(xElement);
                        }
                    }
                }
            }
            return vocabularyXml;
        }

        /// <summary>
        /// Saves a policy version to the draft table and the rule store. With oldName set, it only
        /// renames: the store copy of oldName at this version is renamed and added, and every draft
        /// row for oldName is renamed in its Name column and its BRL. It then returns without
        /// storing the brl argument. Otherwise the row is inserted or updated, and the brl is
        /// loaded into the store.
        /// </summary>
        internal void SavePolicy(string environmentid, string oldName, string name, string versionMajor, string versionMinor, string brl)
        {
            if (!string.IsNullOrEmpty(oldName))
            {
                // Loads the existing version under oldName, renames the loaded object and adds it
                // to the store.
                RuleSetInfo oldRuleSetInfo = new RuleSetInfo(oldName, int.Parse(versionMajor), int.Parse(versionMinor));
                RuleSet oldruleSet = store.GetRuleSet(oldRuleSetInfo);
                oldruleSet.Name = name;
                store.Add(oldruleSet);


                SqlConnection conn = new SqlConnection(RenreTroConnectionString);
                // Selects by name only, so the rows for oldName are renamed for every version, not
                // just the one passed in.
                string query = "SELECT * FROM [selvetro_rules_policies] WHERE [EnvironmentId] = @enviromentId AND [Name] = @oldName";
                SqlDataAdapter dataAdapter = new SqlDataAdapter(query, conn);
                SqlCommand cmd = new SqlCommand(query, conn);
                dataAdapter.SelectCommand = cmd;
                cmd.Parameters.AddWithValue("@enviromentId", environmentid);
                cmd.Parameters.AddWithValue("@oldName", oldName);
                DataSet dataSet = new DataSet("selvetro_rules_policies");
                dataAdapter.Fill(dataSet, "selvetro_rules_policies");
                // The command builder derives the UPDATE that dataAdapter.Update runs from this
                // SELECT, which needs a primary key or unique column in the table.
                SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(dataAdapter);
                string newbrl = "";
                for (int i = 0; i < dataSet.Tables["selvetro_rules_policies"].Rows.Count; i++)
                {

                    dataSet.Tables["selvetro_rules_policies"].Rows[i]["Name"] = name;

                    XDocument xDocument = XDocument.Load(XmlReader.Create(new MemoryStream(Encoding.UTF8.GetBytes(Convert.ToString(dataSet.Tables["selvetro_rules_policies"].Rows[i]["brl"])))));
                    // Keeps the ruleset name inside the BRL equal to the row's Name column,
                    // because GetSpecificPolicy matches engine entries on the BRL name.
                    xDocument.XPathSelectElement("/*[local-name()='brl']/*[local-name()='ruleset']").Attribute("name").Value = name;
                    using (MemoryStream stream = new MemoryStream())
                    using (XmlWriter writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8))
                    {
                        xDocument.Save(writer);
                        writer.Flush();
                        // The document is written as UTF-8 into the stream and read back as text.
                        // The reader is created before the seek, which is harmless because nothing
                        // has been read yet.
                        StreamReader reader = new StreamReader(stream);
                        stream.Seek(0, SeekOrigin.Begin);
                        newbrl = reader.ReadToEnd();
                    }

                    dataSet.Tables["selvetro_rules_policies"].Rows[i]["brl"] = newbrl;

                }

                // Sends all renamed rows in one call; the adapter opens and closes the connection
                // itself.
                dataAdapter.Update(dataSet, "selvetro_rules_policies");
                dataSet.Dispose();
                return;
            }
            else
            {
                using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;
                        // Upsert keyed on environment, name and both version numbers, so saving
                        // the same version again replaces its brl instead of adding a row.
                        cmd.CommandText = @"
                        IF NOT EXISTS(SELECT 1 from [selvetro_rules_policies] WHERE [EnvironmentId] = @enviromentid AND [Name] = @name AND [VersionMajor] = @versionMajor AND [VersionMinor] = @versionMinor)
                            INSERT into [selvetro_rules_policies] ([EnvironmentId],[Name],[VersionMajor],[VersionMinor],[brl]) VALUES (@enviromentid, @name, @versionMajor, @versionMinor, @brl)
                        ELSE
                            UPDATE [selvetro_rules_policies] SET [EnvironmentId]=@enviromentid,[Name]=@name,[VersionMajor]=@versionMajor,[VersionMinor]=@versionMinor,[brl]=@brl
                            WHERE  [EnvironmentId] = @enviromentid AND [Name] = @name AND [VersionMajor] = @versionMajor AND [VersionMinor] = @versionMinor";

                        cmd.Parameters.AddWithValue("@enviromentid", environmentid);
                        cmd.Parameters.AddWithValue("@name", name);
                        cmd.Parameters.AddWithValue("@versionMajor", versionMajor);
                        cmd.Parameters.AddWithValue("@versionMinor", versionMinor);
                        cmd.Parameters.AddWithValue("@brl", brl);
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            // The brl may hold vocabularies as well as rule sets; the converter parses both, and
            // each dictionary is saved to the store. This runs after the table write, so a BRL the
            // converter rejects leaves the draft saved and the store unchanged.
            MemoryStream brlMemoryStream = new MemoryStream(Encoding.UTF8.GetBytes(brl));
            brlMemoryStream.Position = 0;
            BusinessRulesLanguageConverter bLanguageConverter = new BusinessRulesLanguageConverter();
            VocabularyDictionary vocabularyDictionary = new VocabularyDictionary();
            RuleSetDictionary ruleSetDictionary = new RuleSetDictionary();
            bLanguageConverter.Load(brlMemoryStream, out vocabularyDictionary, out ruleSetDictionary);
            store.Save(vocabularyDictionary);
            store.Save(ruleSetDictionary);
        }
        internal void DeployPolicy(string environmentid, string policyName, string versionMajor, string versionMinor)
        {
            // Version strings must parse as integers. The deployment goes to the rule engine
            // database this instance was built for.
            int major = int.Parse(versionMajor);
            int minor = int.Parse(versionMinor);
            RuleSetInfo ruleSetInfo = new RuleSetInfo(policyName, major, minor);
            driver.Deploy(ruleSetInfo);
        }

        internal void UndeployPolicy(string environmentid, string policyName, string versionMajor, string versionMinor)
        {
            // Same parsing as DeployPolicy. The version is removed from deployment through the
            // same driver.
            int major = int.Parse(versionMajor);
            int minor = int.Parse(versionMinor);
            RuleSetInfo ruleSetInfo = new RuleSetInfo(policyName, major, minor);
            driver.Undeploy(ruleSetInfo);
        }

        /// <summary>
        /// Removes a version from the draft table and from the store, under both policyName and
        /// oldName. If a matching store entry is Published or Deployed, the caller needs the
        /// canPublishDeployRules right. Without it a SecurityException is thrown before anything is
        /// deleted.
        /// </summary>
        internal void RemovePolicy(string environmentid, string oldName, string policyName, string versionMajor, string versionMinor)
        {
            // Environment settings are loaded first because the permission check below reads the
            // user's access policy from them.
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentid);
            string msg = "User does not have this feature enabled for his profile.";
            BREPolicyStatus policyStatus = BREPolicyStatus.Saved;
            RuleSetInfoCollection engineRuleSets = store.GetRuleSets(RuleStore.Filter.All);
            List<RuleSetInfo> ruleSets = new List<RuleSetInfo>();
            foreach (RuleSetInfo item in engineRuleSets)
            {
                // Either name qualifies. The first match that is not Saved ends the search, so a
                // saved copy under one name does not hide a published copy under the other.
                if ((item.Name == policyName || item.Name == oldName) && item.MajorRevision == int.Parse(versionMajor) && item.MinorRevision == int.Parse(versionMinor))
                {
                    policyStatus = (item.Published) ? BREPolicyStatus.Published : BREPolicyStatus.Saved;
                    if (driver.IsRuleSetDeployed(item))
                    {
                        policyStatus = BREPolicyStatus.Deployed;
                    }
                    if (policyStatus != BREPolicyStatus.Saved)
                    {
                        break;
                    }
                }
            }
            if (policyStatus == BREPolicyStatus.Deployed || policyStatus == BREPolicyStatus.Published)
            {
                if (!IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).canPublishDeployRules)
                {
                    throw new SecurityException(msg);
                }
            }
            using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();
                // Fix For UJ-335 - User unable to remove policies from server.
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    // Deletes the row under policyName when it exists, and otherwise the row under
                    // oldName, so only one of the two names loses its row per call.
                    cmd.CommandText = @"
                        IF EXISTS(SELECT 1 from [selvetro_rules_policies] WHERE [EnvironmentId] = @enviromentid AND [Name] = @name AND [VersionMajor] = @versionMajor AND [VersionMinor] = @versionMinor)
                        DELETE FROM [selvetro_rules_policies]
                        WHERE [EnvironmentId] = @enviromentid AND [Name] = @name AND [VersionMajor] = @versionMajor AND [VersionMinor] = @versionMinor;
                        ELSE
                        BEGIN
                            IF EXISTS(SELECT 1 from [selvetro_rules_policies] WHERE [EnvironmentId] = @enviromentid AND [Name] = @oldName AND [VersionMajor] = @versionMajor AND [VersionMinor] = @versionMinor)
                            DELETE FROM [selvetro_rules_policies]
                            WHERE [EnvironmentId] = @enviromentid AND [Name] = @oldName AND [VersionMajor] = @versionMajor AND [VersionMinor] = @versionMinor
                        END";
                    cmd.Parameters.AddWithValue("@enviromentid", environmentid);
                    cmd.Parameters.AddWithValue("@name", policyName);
                    cmd.Parameters.AddWithValue("@oldName", oldName);
                    cmd.Parameters.AddWithValue("@versionMajor", versionMajor);
                    cmd.Parameters.AddWithValue("@versionMinor", versionMinor);
                    cmd.ExecuteNonQuery();
                }
            }

            int major = int.Parse(versionMajor);
            int minor = int.Parse(versionMinor);
            // Both names are looked up in the store, and each one found is removed. A renamed
            // policy therefore loses its store entries under the old name and the new one.
            RuleSet oldRuleSet = store.GetRuleSet(new RuleSetInfo(oldName, major, minor));
            RuleSet ruleSet = store.GetRuleSet(new RuleSetInfo(policyName, major, minor));

            if (oldRuleSet != null)
            {
                RuleSetInfo ruleSetInfo = new RuleSetInfo(oldName, major, minor);
                store.Remove(ruleSetInfo);
            }

            if (ruleSet != null)
            {
                RuleSetInfo ruleSetInfo = new RuleSetInfo(policyName, major, minor);
                store.Remove(ruleSetInfo);
            }
        }


        /// <summary>
        /// Marks the policyName version as published in the store. From then on, the status readers
        /// in this class report it as Published, or as Deployed once the driver deploys it.
        /// </summary>
        internal void PublishPolicy(string environmentid, string oldName, string policyName, string versionMajor, string versionMinor)
        {

            int major = int.Parse(versionMajor);
            int minor = int.Parse(versionMinor);
            RuleSetInfo ruleSetInfo = new RuleSetInfo(policyName, major, minor);
            //Fix for AIO-19 - BRE - Publish button is not enabled after rd editing and saving.
            store.Publish(ruleSetInfo);
        }

        /// <summary>
        /// Prepares BRL for the rule template. Every rule whose name equals ruleName exactly is
        /// flattened by ProcessRule; all original rules are removed and the flattened ones are
        /// appended, so other rules are dropped. The regex then deletes every xmlns and xsi
        /// attribute, such as xmlns="..." or xsi:type="...".
        /// </summary>
        private string ProcessRuleForTransform(string _brl, string ruleName)
        {
            List<XElement> _rule = new List<XElement>();
            string regExp = "xmlns(:\\w+)?=\"([^\"]+)\"|xsi(:\\w+)?=\"([^\"]+)\"";

            XDocument document = XDocument.Parse(_brl);
            foreach (XElement rule in document.XPathSelectElements("/*[local-name() = 'brl']/*[local-name() = 'ruleset']/*[local-name() = 'rule']"))
            {
                if (rule.Attribute("name").Value != null && rule.Attribute("name").Value.Equals(ruleName))
                {
                    _rule.AddRange(ProcessRule(rule, null));
                }
            }

            // The flattened rules are new elements, so the originals must be removed explicitly or
            // they would remain beside them.
            document.XPathSelectElements("/*[local-name() = 'brl']/*[local-name() = 'ruleset']/*[local-name() = 'rule']").Remove();
            document.XPathSelectElement("/*[local-name() = 'brl']/*[local-name() = 'ruleset']").Add(_rule);

            string result = (Regex.Replace(document.ToString(), regExp, ""));
            return result;
        }

        /// <summary>
        /// Turns one rule with optional else_if and else branches into flat if/then rules. The main
        /// branch uses the rule's own if, ANDed after parentIf when nested. else_if uses NOT(if)
        /// AND else_if with else_then as its action, and else uses NOT(if) with else as its action.
        /// Each result goes through ProcessNested and then ProcessWhere, and rules with an empty
        /// then are dropped unless CreateEmptyRules is true.
        /// </summary>
        private List<XElement> ProcessRule(XElement rule, XElement parentIf)
        {
            List<XElement> _rule = new List<XElement>();
            XElement ruleIf = rule.XPathSelectElement("*[local-name() = 'if']");
            XElement ruleThen = rule.XPathSelectElement("*[local-name() = 'then']");
            XElement ruleElseIf = rule.XPathSelectElement("*[local-name() = 'else_if']");
            XElement ruleElseThen = rule.XPathSelectElement("*[local-name() = 'else_then']");
            XElement ruleElse = rule.XPathSelectElement("*[local-name() = 'else']");
            // The original attributes, name included, are reused for every derived rule;
            // CreateRule gives each copy's name a unique suffix.
            List<XAttribute> _xAttributes = rule.Attributes().ToList<XAttribute>();
            XElement _if;
            if (parentIf == null)
            {
                _if = CreateRule(ruleIf, ruleThen, _xAttributes);
            }
            else
            {
                _if = CreateRule(and(ruleIf, parentIf), ruleThen, _xAttributes);
            }
            _rule.AddRange(ProcessNested(_if, _xAttributes));
            // An else_if element with no child elements produces no rule; the same holds for an
            // empty else below.
            if (ruleElseIf != null && ruleElseIf.HasElements)
            {
                XElement _elseif;
                if (parentIf == null)
                {
                    _elseif = CreateRule(notIf(ruleElseIf, ruleIf), ruleElseThen, _xAttributes);
                }
                else
                {
                    // Example: main condition A, else_if condition B and parent P give AND(P,
                    // AND(NOT(A), B)).
                    _elseif = CreateRule(and(notIf(ruleElseIf, ruleIf), parentIf), ruleElseThen, _xAttributes);
                }
                _rule.AddRange(ProcessNested(_elseif, _xAttributes));
            }

            if (ruleElse != null && ruleElse.HasElements)
            {
                XElement _else;
                if (parentIf == null)
                {
                    _else = CreateRule(not(ruleIf), ruleElse, _xAttributes);
                }
                else
                {
                    // Example: main condition A with parent P gives AND(P, NOT(A)) for the else
                    // branch.
                    _else = CreateRule(and(not(ruleIf), parentIf), ruleElse, _xAttributes);
                }
                _rule.AddRange(ProcessNested(_else, _xAttributes));
            }

            // When the true branch of a rule is empty, no page is generated for it unless configured otherwise.
            bool createEmptyRules = false;
            try
            {
                // Convert.ToBoolean returns false for a missing setting. Only text it cannot
                // parse, such as "yes", reaches the catch, and the default of false is kept.
                createEmptyRules = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["Zalvofen.RenreTro.Rules.CreateEmptyRules"]);
            }
            catch (Exception)
            {
                LoggingHelper.Info(LoggingArea.General, "AppSettings does not contain or could not read: Zalvofen.RenreTro.Rules.CreateEmptyRules, will use default");
            }
            // Where clauses are rewritten first and the result is then filtered. A rule whose then
            // has no child elements survives only when CreateEmptyRules is true.
            _rule = _rule.Select(r => ProcessWhere(r)).Where((XElement r) => createEmptyRules || r.XPathSelectElements("*[local-name() = 'then']").Elements().Any()).ToList();
            return _rule;
        }

        /// <summary>
        /// Wraps ruleIf's conditions in NOT inside a new if. The children are copied because they
        /// still belong to ruleIf.
        /// </summary>
        private XElement not(XElement ruleIf)
        {
            return new XElement(ns + "if",
                        new XElement(ns + "not",
                            ruleIf.Elements()
                        )
                    );
        }

        /// <summary>
        /// Builds if/AND with parentIf's conditions first and ruleIf's after them. Example: parent
        /// A and rule B give if(AND(A, B)).
        /// </summary>
        private XElement and(XElement ruleIf, XElement parentIf)
        {
            return new XElement(ns + "if",
                            new XElement(ns + "and",
                                    parentIf.Elements(),
                                    ruleIf.Elements()
                                )
                        );
        }

        /// <summary>
        /// Condition for an else_if branch: NOT of the main if's conditions, ANDed with the
        /// else_if's own conditions.
        /// </summary>
        private XElement notIf(XElement ruleIf, XElement ruleMainIf)
        {
            return new XElement(ns + "if",
                            new XElement(ns + "and",
                                    new XElement(ns + "not", ruleMainIf.Elements()),
                                    ruleIf.Elements()
                                )
                        );
        }

        /// <summary>
        /// Splits inner if blocks out of a rule's then. Each inner if, plus the then, else_if, else
        /// and else_then siblings that follow it, becomes a pseudo-rule flattened by ProcessRule
        /// with the outer if as parent. Those nodes are then removed, leaving plain actions, and
        /// the outer rule is appended last. Example: if A then {act1, if B, then {act2}} gives if
        /// AND(A, B) then act2, followed by if A then act1.
        /// </summary>
        private List<XElement> ProcessNested(XElement rule, List<XAttribute> attributes)
        {
            List<XElement> _rule = new List<XElement>();

            XElement ruleIf = rule.XPathSelectElement("*[local-name() = 'if']");
            XElement ruleThen = rule.XPathSelectElement("*[local-name() = 'then']");

            foreach (XElement elm in ruleThen.Elements())
            {
                switch (elm.Name.LocalName)
                {
                    case "if":
                        XElement temp = new XElement(ns + "rule");
                        temp.Add(attributes);
                        // Adding an element that already has a parent stores a copy, so the
                        // original stays in ruleThen until the removal below.
                        temp.Add(elm);
                        bool flag = false;
                        // Collection stops at the first sibling of any other kind, including the
                        // next if, which gets its own pass of the outer loop.
                        foreach (XElement temp2 in elm.ElementsAfterSelf())
                        {
                            switch (temp2.Name.LocalName)
                            {
                                case "then":
                                case "else_if":
                                case "else":
                                case "else_then":
                                    temp.Add(temp2);
                                    break;
                                default:
                                    flag = true;
                                    break;
                            }
                            if (flag)
                                break;
                        }
                        _rule.AddRange(ProcessRule(temp, ruleIf));
                        break;
                }
            }
            // Removes the nested branch nodes that have just been turned into separate rules, so
            // they are not also left inside the outer rule's actions.
            ruleThen.Elements().Where(e => e.Name.LocalName == "if" || e.Name.LocalName == "then" || e.Name.LocalName == "else_if" || e.Name.LocalName == "else" || e.Name.LocalName == "else_then").Remove();
            _rule.Add(rule);
            return _rule;
        }

        /// <summary>
        /// Builds a fresh rule from copies of the given if and then children and the attributes. It
        /// then appends an underscore and a new GUID to the copy's name, so flattened rules never
        /// share a name; for example, Discount becomes Discount_ followed by a GUID. A rule without
        /// a name attribute throws here.
        /// </summary>
        private XElement CreateRule(XElement ruleIf, XElement ruleThen, List<XAttribute> attributes)
        {
            XElement _rule = new XElement(ns + "rule", new XElement(ns + "if", ruleIf.Elements()), new XElement(ns + "then", ruleThen.Elements()));
            _rule.Add(attributes);
            XAttribute xAttribute = _rule.Attribute("name");
            xAttribute.Value = xAttribute.Value + "_" + Guid.NewGuid().ToString();
            return _rule;
        }

        /// <summary>
        /// Moves where clauses from a rule's actions into its condition. For each where in then,
        /// its first argument replaces the where's parent element. An equality test between its
        /// second and third arguments is ANDed after the existing condition. Returns a new rule
        /// with the rewritten branches and the original attributes.
        /// </summary>
        private XElement ProcessWhere(XElement rule)
        {
            XElement ruleIf = rule.XPathSelectElement("*[local-name() = 'if']");
            XElement ruleThen = rule.XPathSelectElement("*[local-name() = 'then']");
            // Descendants is searched again after each replacement because the tree has changed.
            // The loop ends once no where is left, and each where adds one test.
            while (ruleThen.Descendants().Any(element => element.Name.LocalName == "where"))
            {
                XElement whereElement = ruleThen.Descendants().First(element => element.Name.LocalName == "where");

                XElement replacement = whereElement.XPathSelectElement("*[local-name() = 'argument'][1]");
                XElement lhs = whereElement.XPathSelectElement("*[local-name() = 'argument'][2]");
                XElement rhs = whereElement.XPathSelectElement("*[local-name() = 'argument'][3]");

                XElement ruleIf1 = new XElement(ns + "if",
                                compare("equal", lhs, rhs)
                                );
                // Example: condition C and a where comparing X with Y give if(AND(C, X equal Y)).
                ruleIf = and(ruleIf1, ruleIf);
                whereElement.Parent.ReplaceWith(replacement);
            }

            XElement _rule = new XElement(ns + "rule", new XElement(ns + "if", ruleIf.Elements()), new XElement(ns + "then", ruleThen.Elements()));
            _rule.Add(rule.Attributes());
            return _rule;
        }

        /// <summary>
        /// Builds a compare element with operator equal and a fixed vocabulary link, whose lhs and
        /// rhs hold copies of the given arguments' children.
        /// </summary>
        private XElement compare(string compareOperator, XElement lhs, XElement rhs)
        {
            return
                new XElement(ns + "compare", new XAttribute("operator", "equal"),
                        new XElement(ns + "vocabularylink", new XAttribute("uri", "3f0e9bcc-6212-4e6a-853c-e517f157a626"), new XAttribute("element", "05703dd9-1111-40b8-890d-ad7bfc45a925")),
                        new XElement(ns + "lhs", lhs.Elements()),
                        new XElement(ns + "rhs", rhs.Elements())
                    );
        }

        // Business Rule Composer - Check whether the value is compatible with the type defined
        internal bool CanConvert(string value, string myType)
        {
            // GetTypeFromText maps the name. ConvertTo returns null for an unknown name and for
            // guid, void or any other type it has no branch for, which gives false. Text that does
            // not parse for a known type makes Convert throw rather than return false; examples
            // are ("abc", "int") and ("300", "byte").
            Type myTypeObj = GetTypeFromText(myType);

            if (ConvertTo(value, myTypeObj) != null)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Names the first type in the order sbyte, byte, short, ushort, int, uint, long, ulong,
        /// float, double, decimal that parses the text, so the narrowest integer type wins.
        /// Examples: -5 gives sbyte, 200 gives byte (above sbyte's 127), 70000 gives int, 3.5 gives
        /// float where '.' is the decimal point, and abc gives the string null. Only decimal parses
        /// with the invariant culture.
        /// </summary>
        internal string CheckType(string value)
        {
            List<string> types = new List<string>();
            sbyte sbyteValue;
            if (sbyte.TryParse(value, out sbyteValue))
            {
                types.Add("sbyte");
            }
            byte byteValue;
            if (byte.TryParse(value, out byteValue))
            {
                types.Add("byte");
            }
            short shortValue;
            if (short.TryParse(value, out shortValue))
            {
                types.Add("short");
            }
            ushort ushortValue;
            if (ushort.TryParse(value, out ushortValue))
            {
                types.Add("ushort");
            }
            int intValue;
            if (int.TryParse(value, out intValue))
            {
                types.Add("int");
            }
            uint uintValue;
            if (uint.TryParse(value, out uintValue))
            {
                types.Add("uint");
            }
            long longValue;
            if (long.TryParse(value, out longValue))
            {
                types.Add("long");
            }
            ulong ulongValue;
            if (ulong.TryParse(value, out ulongValue))
            {
                types.Add("ulong");
            }
            float floatValue;
            if (float.TryParse(value, out floatValue))
            {
                types.Add("float");
            }
            double doubleValue;
            if (double.TryParse(value, out doubleValue))
            {
                types.Add("double");
            }
            decimal decimalValue;
            if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out decimalValue))
            {
                types.Add("decimal");
            }
            if (types.Count == 0)
            {
                types.Add("null");
            }
            return types[0];
        }

        /// <summary>
        /// Parses text into the requested type with Convert, which uses the current culture for
        /// numbers and dates. char takes a single-character string, and empty text gives '\0'. bool
        /// accepts only true or false in any letter case, and Assembly returns the text unchanged.
        /// Types with no branch give null.
        /// </summary>
        private static object ConvertTo(string strValue, Type toType)
        {
            if (toType == typeof(byte))
                return Convert.ToByte(strValue);
            else if (toType == typeof(sbyte))
                return Convert.ToSByte(strValue);
            else if (toType == typeof(Int16))
                return Convert.ToInt16(strValue);
            else if (toType == typeof(Int32))
                return Convert.ToInt32(strValue);
            else if (toType == typeof(Int64))
                return Convert.ToInt64(strValue);
            else if (toType == typeof(UInt16))
                return Convert.ToUInt16(strValue);
            else if (toType == typeof(UInt32))
                return Convert.ToUInt32(strValue);
            else if (toType == typeof(UInt64))
                return Convert.ToUInt64(strValue);
            else if (toType == typeof(float))
                return Convert.ToSingle(strValue);
            else if (toType == typeof(double))
                return Convert.ToDouble(strValue);
            else if (toType == typeof(object))
                return strValue;
            else if (toType == typeof(char))
                return strValue.Length > 0 ? Convert.ToChar(strValue) : '\0';
            else if (toType == typeof(string))
                return Convert.ToString(strValue);
            else if (toType == typeof(decimal))
                return Convert.ToDecimal(strValue);
            else if (toType == typeof(bool))
            {
                return Convert.ToBoolean(strValue) ? true : false;
            }
            else if (toType == typeof(DateTime))
                return Convert.ToDateTime(strValue, CultureInfo.CurrentCulture);
            else if (toType == typeof(System.Reflection.Assembly))
                return Convert.ToString(strValue);
            return null;
        }
        /// <summary>
        /// Maps a type name to a Type, case-insensitively because the text is lowered first.
        /// "boolean" is accepted but "bool" is not, and any text containing "publickeytoken" counts
        /// as an assembly name. Null, empty or unknown names return null.
        /// </summary>
        private static Type GetTypeFromText(string text)
        {
            string typeText = "";
            if (!string.IsNullOrEmpty(text))
            {
                typeText = text.ToLower();
            }

            if (typeText == "byte")
                return typeof(byte);
            else if (typeText == "sbyte")
                return typeof(sbyte);
            else if (typeText == "short")
                return typeof(short);
            else if (typeText == "int")
                return typeof(int);
            else if (typeText == "long")
                return typeof(long);
            else if (typeText == "ushort")
                return typeof(ushort);
            else if (typeText == "uint")
                return typeof(uint);
            else if (typeText == "ulong")
                return typeof(ulong);
            else if (typeText == "float")
                return typeof(float);
            else if (typeText == "double")
                return typeof(double);
            else if (typeText == "object")
                return typeof(object);
            else if (typeText == "char")
                return typeof(char);
            else if (typeText == "string")
                return typeof(string);
            else if (typeText == "decimal")
                return typeof(decimal);
            else if (typeText == "boolean")
                return typeof(bool);
            else if (typeText == "datetime")
                return typeof(DateTime);
            else if (typeText == "void")
                return typeof(void);
            else if (typeText == "guid")
                return typeof(Guid);
            else if (typeText.Contains("publickeytoken"))
                return typeof(System.Reflection.Assembly);

            return null;
        }

        /// <summary>
        /// True only when Type.GetType resolves the name and the type is a value type, such as an
        /// enum or struct. Names that do not resolve and reference types give false.
        /// </summary>
        internal bool IsCompatible(string type)
        {
            if (!string.IsNullOrEmpty(type) && Type.GetType(type) != null && Type.GetType(type).IsValueType)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// For an enum type name, returns three strings: the value converted by the type's
        /// converter, that value serialized to base64 by SerializeBase64, and all member names
        /// joined by commas. Example: System.DayOfWeek with Monday gives Monday, its base64 form,
        /// and Sunday,Monday,...,Saturday. assembly is only checked for being non-empty. A non-enum
        /// type makes Enum.GetValues throw.
        /// </summary>
        internal string[] IsValidValue(string type, string assembly, string value)
        {
            if (!string.IsNullOrEmpty(type) && !string.IsNullOrEmpty(assembly))
            {
                Array n = Enum.GetValues(Type.GetType(type));
                string t;
                var dd = new List<string>();
                foreach (var item in n)
                {
                    t = item.ToString();
                    dd.Add(t);
                }
                return new string[] { System.ComponentModel.TypeDescriptor.GetConverter(Type.GetType(type)).ConvertFrom(value).ToString(), SerializeBase64(System.ComponentModel.TypeDescriptor.GetConverter(Type.GetType(type)).ConvertFrom(value)), string.Join(",", dd) };
            }
            else
            {
                throw new ArgumentNullException("The value cannot be null");
            }
        }

        /// <summary>
        /// Restores an object from a base64 BinaryFormatter payload; null or empty input returns
        /// null.
        /// </summary>
        private static object DeSerializeBase64(string s)
        {
            if (string.IsNullOrEmpty(s))
                return null;

            BinaryFormatter formatter = new BinaryFormatter();
            // Fix for: Policy deserialization breaks when using localized BizTalk environment.
            formatter.TypeFormat = FormatterTypeStyle.TypesAlways;
            // Encoded literals hold enum and other value-type values only.
            formatter.Binder = new ValueTypeBinder();

            using (MemoryStream mStream = new MemoryStream(Convert.FromBase64String(s), false))
                return formatter.Deserialize(mStream);
        }

        /// <summary>
        /// Resolves each type named in the payload, joining the assembly name when one is given. It
        /// throws SerializationException for a name that does not resolve or is not a value type,
        /// which makes Deserialize fail for the whole payload.
        /// </summary>
        private sealed class ValueTypeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                string qualifiedName = string.IsNullOrEmpty(assemblyName) ? typeName : typeName + ", " + assemblyName;
                Type type = Type.GetType(qualifiedName, false);
                if (type == null || !type.IsValueType)
                {
                    throw new SerializationException("Type is not allowed for an encoded literal: " + typeName);
                }
                return type;
            }
        }

        /// <summary>
        /// Counterpart of DeSerializeBase64, using the same TypesAlways format; null gives an empty
        /// string.
        /// </summary>
        private static string SerializeBase64(object obj)
        {
            if (obj == null)
                return string.Empty;

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.TypeFormat = FormatterTypeStyle.TypesAlways;
            using (MemoryStream mStream = new MemoryStream())
            {
                formatter.Serialize(mStream, obj);
                return Convert.ToBase64String(mStream.ToArray());
            }
        }

        /// <summary>
        /// Copies the four tracking switches that the driver holds for this rule set version.
        /// </summary>
        private BREPolicyTracking GetTrackingConfig(RuleSetInfo rInfo)
        {
            TrackingConfiguration trackingConfig = driver.GetTrackingConfigForRuleSet(rInfo);

            return new BREPolicyTracking()
            {
                agendaUpdates = trackingConfig.TrackAgendaUpdates,
                factActivity = trackingConfig.TrackFactActivity,
                conditionEvaluation = trackingConfig.TrackConditionEvaluation,
                ruleFirings = trackingConfig.TrackRuleFirings
            };

        }

        /// <summary>
        /// Rewrites condition trees for the editor. Each and, or, not, predicate or branch element
        /// becomes an element named element, with its original name in a name attribute and no
        /// namespace, and its children are processed the same way. Other nodes, such as vocabulary
        /// links and operands, keep their names, and their subtrees are not visited. Example: and
        /// containing compare becomes element name="and" containing element name="compare".
        /// </summary>
        private void filterXMLrule(IEnumerable<XElement> elem)
        {
            foreach (XElement element in elem)
            {
                string localName = element.Name.LocalName;
                if (localName == "or" || localName == "and" || localName == "not" || localName == "after" || localName == "before" || localName == "between" || localName == "exists" || localName == "compare" || localName == "match" || localName == "range" || localName == "if" || localName == "else_if" || localName == "else" || localName == "then" || localName == "else_then")
                {
                    XAttribute xElementName = new XAttribute("name", element.Name.LocalName);
                    element.Add(xElementName);
                    element.Name = "element";
                    filterXMLrule(element.Elements());
                }
            }
        }

        /// <summary>
        /// Rewrites action lists: every element is renamed to element, with its original name kept
        /// in a name attribute. Nested if and else_if children go through filterXMLrule; nested
        /// then, else and else_then children go back through filterThen. Children of ordinary
        /// actions are left alone. The rename happens after the branch check, so the check still
        /// sees the original name.
        /// </summary>
        private void filterThen(IEnumerable<XElement> elem)
        {
            foreach (XElement element in elem)
            {
                XAttribute xElementName = new XAttribute("name", element.Name.LocalName);
                element.Add(xElementName);
                if (element.Elements().Count() > 0)
                {
                    if (element.Name.LocalName == "if")
                    {
                        filterXMLrule(element.Elements());
                    }
                    else if (element.Name.LocalName == "then")
                    {
                        filterThen(element.Elements());
                    }
                    else if (element.Name.LocalName == "else_if")
                    {
                        filterXMLrule(element.Elements());
                    }
                    else if (element.Name.LocalName == "else_then")
                    {
                        filterThen(element.Elements());
                    }
                    else if (element.Name.LocalName == "else")
                    {
                        filterThen(element.Elements());
                    }
                }
                element.Name = "element";
            }
        }

        /// <summary>
        /// Integrated-security connection string with a 7-second connect timeout, used for the
        /// ExplorerOM catalog.
        /// </summary>
        private static string ConstructConnectionString(string dbServer, string db)
        {
            return string.Format("Data Source={0};Database={1};Connection Timeout={2};INTEGRATED SECURITY=sspi", dbServer, db, 7);
        }

        /// <summary>
        /// Sorts the fact bindings of a stored rule set into .NET classes, XML document types and
        /// database bindings, with no duplicate names in any list. Any binding that is neither a
        /// class nor an XML document is treated as a database binding.
        /// </summary>
        internal RequiredFactList GetRequiredFactList(string policyName, string versionMajor, string versionMinor)
        {
            int major = int.Parse(versionMajor);
            int minor = int.Parse(versionMinor);
            RuleSetInfo ruleSetInfo = new RuleSetInfo(policyName, major, minor);
            RuleSet rs = store.GetRuleSet(ruleSetInfo);
            RequiredFactList requiredFactList = new RequiredFactList();
            FactTypes xmlFactTypes = new FactTypes();
            FactTypes databaseFactTypes = new FactTypes();
            FactTypes netTypes = new FactTypes();
            var binds = Microsoft.RuleEngine.RuleSetBindingFinder.GetBindings(rs).ToArray(typeof(ObjectBinding)) as ObjectBinding[];
            foreach (ObjectBinding objectBinding in binds)
            {
                if (objectBinding is ClassBinding)
                {
                    string factName = (objectBinding as ClassBinding).Type.FullName;
                    RequiredFact requiredFact = new RequiredFact() { factName = factName };
                    if (!(netTypes.Any(element => (element.factName == requiredFact.factName))))
                    {
                        netTypes.Add(requiredFact);
                    }
                }
                else if (objectBinding is XMLDocumentBinding)
                {
                    string factName = (objectBinding as XMLDocumentBinding).DocumentType;
                    RequiredFact requiredFact = new RequiredFact() { factName = factName };
                    if (!(xmlFactTypes.Any(element => (element.factName == requiredFact.factName))))
                    {
                        xmlFactTypes.Add(requiredFact);
                    }
                }
                else
                {
                    bool isDataConnection = objectBinding is DataConnectionBinding;
                    // Example: dataset Sales and table Orders bound as a data connection give
                    // "Sales:Orders (Data connection)". The same table bound as a data table gives
                    // "Sales:Orders (Data table/data row)", so both forms can appear.
                    string factName = (objectBinding as DatabaseBinding).DatasetName + ":" + (objectBinding as DatabaseBinding).TableName + " (" + (isDataConnection ? "Data connection" : "Data table/data row") + ")";

                    RequiredFact requiredFact = new RequiredFact() { factName = factName, isDataConnection = isDataConnection, datasetName = (objectBinding as DatabaseBinding).DatasetName };
                    if (!(databaseFactTypes.Any(element => (element.factName == requiredFact.factName))))
                    {
                        databaseFactTypes.Add(requiredFact);
                    }
                }
            }
            requiredFactList.net = netTypes;
            requiredFactList.xml = xmlFactTypes;
            requiredFactList.db = databaseFactTypes;

            return requiredFactList;
        }

        /// <summary>
        /// True only when all three inputs are non-empty and OBJECT_ID finds a user table of that
        /// name. OBJECT_ID returns NULL otherwise, which reads back as empty text and leaves the
        /// result false. A connection failure throws rather than returning false.
        /// </summary>
        internal bool IsValidDataConnection(string serverName, string databaseName, string tableName)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(serverName) && !string.IsNullOrEmpty(databaseName) && !string.IsNullOrEmpty(tableName))
            {
                using (SqlConnection conn = new SqlConnection(String.Format(@"Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=True;Connection Timeout=5", serverName, databaseName)))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand("select OBJECT_ID(@tableName, \'U\') as 'object_id'", conn))
                    {
                        cmd.Parameters.AddWithValue("@tableName", tableName);
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    if (!string.IsNullOrEmpty(Convert.ToString(reader["object_id"])))
                                    {
                                        result = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Lists the full display names of assemblies in the global assembly cache, with GAC and
        /// native-image entries merged and duplicates removed. If the GAC enumerator cannot be
        /// created, the list is empty.
        /// </summary>
        internal AssemblyList GetAsseblyList()
        {
            AssemblyList assemblyList = new AssemblyList();
            CacheEnum cacheEnum = new CacheEnum();
            ArrayList cacheAssemblies = new ArrayList();
            cacheEnum.GetGACCache(cacheAssemblies);
            foreach (object obj in cacheAssemblies)
            {
                if ((obj != null) && (obj is CacheEnum.CachListItem))
                {
                    AssemblyObject assemblyObject = new AssemblyObject() { assemblyName = (obj as CacheEnum.CachListItem).FullName };
                    assemblyList.Add(assemblyObject);
                }
            }

            return assemblyList;

        }

        /// <summary>
        /// Loads the named assembly and lists its public types. Normally each type comes with its
        /// public methods, inherited ones included, sorted by name and formatted like Add(Int32 a,
        /// Int32 b). With isFactCreator set, only types implementing IFactCreator are listed, and
        /// without methods.
        /// </summary>
        internal dotNetTypesList GetAssemblyTypes(string assemblyName, bool isFactCreator)
        {
            Assembly testtype = Assembly.Load(assemblyName);
            dotNetTypesList dotNetTypesList = new dotNetTypesList();
            dotNetTypes dotNetTypes = new dotNetTypes();
            foreach (Type type in testtype.GetExportedTypes())
            {
                dotNetTypes = new dotNetTypes();
                if (!isFactCreator)
                {
                    dotNetTypes = new dotNetTypes() { typeName = type.Name, fullName = type.FullName, assemblyQualifiedName = type.AssemblyQualifiedName };
                    MethodsList methodsList = new MethodsList();

                    foreach (MethodInfo methodInfo in type.GetMethods().OrderBy(x => x.Name))
                    {
                        methodInfo.GetParameters();
                        string parameters = String.Join(", ", methodInfo.GetParameters().Select(x => x.ParameterType.Name + " " + x.Name).ToArray());
                        string methodName = String.Format("{0}({1})", methodInfo.Name, parameters);
                        methodsList.Add(new Methods() { methodName = methodName });
                    }
                    dotNetTypes.items = methodsList;
                }
                else
                {
                    if (typeof(IFactCreator).IsAssignableFrom(type))
                    {
                        dotNetTypes = new dotNetTypes() { typeName = type.Name, fullName = type.FullName, assemblyQualifiedName = type.AssemblyQualifiedName };
                    }
                }
                // A null typeName marks a type that was skipped in fact-creator mode.
                if (dotNetTypes.typeName != null)
                {
                    dotNetTypesList.Add(dotNetTypes);
                }
            }

            return dotNetTypesList;
        }

        /// <summary>
        /// Runs a stored rule set version against facts built from the request and returns the
        /// engine trace. XML facts are loaded as typed documents. Database facts become either a
        /// live DataConnection inside a transaction or a full copy of the table. .NET facts come
        /// from IFactCreator types. Afterwards, data connections are updated and committed,
        /// connections are closed, and every XML fact whose text changed is saved and zipped for
        /// download.
        /// </summary>
        internal TestPolicyResponse TestPolicy(TestPolicyRequest testPolicyRequest)
        {
            int major = int.Parse(testPolicyRequest.major);
            int minor = int.Parse(testPolicyRequest.minor);
            RuleSetInfo ruleSetInfo = new RuleSetInfo(testPolicyRequest.policyname, major, minor);
            RuleSet rs = store.GetRuleSet(ruleSetInfo);
            PolicyTester pt = new PolicyTester(rs);

            DebugTrackingInterceptor debugTrackingInterceptor = new DebugTrackingInterceptor();
            List<object> disposables = new List<object>();
            List<object> facts = new List<object>();
            List<Tuple<Zalvofen.RenreTro.BusinessService.EntityObjects.XmlFacts, TypedXmlDocument, string>> xmlDocuments = new List<Tuple<XmlFacts, TypedXmlDocument, string>>();

            //1) Facts required for running the policy
            //Create typed xml doc from each XmlFact
            foreach (var xmlFact in testPolicyRequest.xmlfacts)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlFact.data);
                TypedXmlDocument typedRuleDoc = new TypedXmlDocument(xmlFact.documentType, doc);
                facts.Add(typedRuleDoc);
                // The text before execution is kept, so changed documents can be found after the
                // run.
                xmlDocuments.Add(new Tuple<XmlFacts, TypedXmlDocument, string>(xmlFact, typedRuleDoc, typedRuleDoc.Document.OuterXml));
            }
            foreach (var dbFact in testPolicyRequest.dbfacts)
            {
                // isDataConnection arrives as text and must parse as true or false.
                if (bool.Parse(dbFact.isDataConnection))
                {
                    SqlConnection conn = new SqlConnection(String.Format(@"Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=True;Connection Timeout=5", dbFact.server, dbFact.db));
                    conn.Open();
                    // The transaction stays open until after execution, so changes made through
                    // the DataConnection are committed together further down.
                    SqlTransaction sqlTransaction = conn.BeginTransaction();
                    DataConnection dataConnection = new DataConnection(dbFact.datasetName, dbFact.table, conn, sqlTransaction);
                    facts.Add(dataConnection);
                    disposables.Add(sqlTransaction);
                    disposables.Add(conn);
                    disposables.Add(dataConnection);

                }
                else
                {
                    SqlConnection conn = new SqlConnection(String.Format(@"Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=True;Connection Timeout=5", dbFact.server, dbFact.db));
                    conn.Open();
                    // The whole table is read into a dataset named after the binding's dataset,
                    // with its table named after the requested table. QuoteTableName
                    // bracket-quotes each part of the table name before it goes into the query.
                    SqlDataAdapter sqlData = new SqlDataAdapter(String.Format("Select * from {0}", QuoteTableName(dbFact.table)), conn);
                    DataSet dsData = new DataSet(dbFact.datasetName);
                    sqlData.Fill(dsData, dbFact.table);
                    TypedDataTable typedDataTable = new TypedDataTable(dsData.Tables[dbFact.table]);
                    facts.Add(typedDataTable);
                    disposables.Add(conn);
                }
            }
            foreach (var netFact in testPolicyRequest.netfacts)
            {
                IFactCreator factCreator = (Assembly.Load(netFact.assembly).CreateInstance(netFact.fullName)) as IFactCreator;
                // CreateFacts receives the same policy name and version as the rule set under
                // test.
                facts.AddRange((IEnumerable<object>)factCreator.CreateFacts(new RuleSetInfo(testPolicyRequest.policyname, int.Parse(testPolicyRequest.major), int.Parse(testPolicyRequest.minor))));
            }

            //2) Execute the policy against the collected facts
            pt.Execute(facts.ToArray(), debugTrackingInterceptor);

            //4) Update all the data connection
            foreach (var dataConnection in disposables.OfType<DataConnection>())
            {
                // Fix for Defect: AIO-284 "Default value for changed records parameter in UPDATE method of TypedDataTable is not correct"
                dataConnection.Update();
            }
            //5)Commit the transaction used for data connections
            foreach (var transaction in disposables.OfType<SqlTransaction>())
            {
                // Each DataConnection has already been updated at this point, so the commit
                // includes the changes made during the run.
                transaction.Commit();
            }

            //6) Dispose any unwanted closeable resources like the sql connection  used in TypedDataTable and DataConnection
            foreach (var connection in disposables.OfType<SqlConnection>())
            {
                // Connections are closed only after the commit; the DataConnection objects
                // themselves are not closed here.
                connection.Close();
            }

            //7) Create a new download directory and save a copy of the modified xml facts
            string folderPath = CreateDirectory(out var outputZipPath, out var downloadUrl);

            bool atleastOneXml = false;
            foreach (var tpl in xmlDocuments)
            {
                // A document counts as changed when its outer XML differs from the snapshot taken
                // at load time, and read-only documents are skipped. Only the file-name part of
                // the uploaded fileName is used, so any folder in it is dropped.
                if (tpl.Item2.Document.OuterXml != null && tpl.Item2.Document.IsReadOnly == false && tpl.Item3 != tpl.Item2.Document.OuterXml)
                {
                    atleastOneXml = true;
                    XmlDocument doc = tpl.Item2.Document as XmlDocument;
                    doc.Save(System.IO.Path.Combine(folderPath, System.IO.Path.GetFileName(tpl.Item1.fileName)));
                }
            }

            if (atleastOneXml)
            {
                //8) Zip the output files and expos it via REST and contain it in the JSON response 
                //Return the zip path in JSON
                ZipHelper.ZipFolder(outputZipPath, folderPath);
            }
            else
            {
                // With no changed XML, nothing is zipped and the response carries an empty link.
                downloadUrl = "";
            }

            TestPolicyResponse testPolicyResponse = new TestPolicyResponse()
            {
                success = true,
                downloadLink = downloadUrl,
                trace = debugTrackingInterceptor.GetTraceOutput()
            };
            return testPolicyResponse;
        }

        /// <summary>
        /// Bracket-quotes each dot-separated part after trimming spaces and existing brackets; for
        /// example, dbo.[Orders] becomes [dbo].[Orders]. Null or empty input is returned unchanged.
        /// </summary>
        private static string QuoteTableName(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                return tableName;
            }
            SqlCommandBuilder commandBuilder = new SqlCommandBuilder();
            return string.Join(".", tableName.Split('.').Select(part => commandBuilder.QuoteIdentifier(part.Trim().TrimStart('[').TrimEnd(']'))));
        }

        /// <summary>
        /// Creates a folder named by a new GUID under Download\BusinessRules in the web application
        /// root and returns its path; the zip path uses the same GUID with .zip, beside it. The
        /// download URL is built from the current WCF request's base URI with the service segment
        /// removed, and stays empty outside a request.
        /// </summary>
        private static string CreateDirectory(out string zipFilePath, out string  downloadUrl)
        {
            string dir = HttpRuntime.AppDomainAppPath;
            Guid newDirectoryIdentifier = Guid.NewGuid();
            string folderPath = Path.Combine(dir, "Download\\BusinessRules", newDirectoryIdentifier.ToString());

            zipFilePath = Path.Combine(dir, "Download\\BusinessRules", $"{newDirectoryIdentifier}.zip");

            if (Directory.Exists(folderPath))
            {
                Directory.Delete(folderPath, true);
            }

            if (File.Exists(zipFilePath))
            {
                File.Delete(zipFilePath);
            }

            Directory.CreateDirectory(folderPath);

            downloadUrl = string.Empty;

            if (WebOperationContext.Current != null)
            {
                var uri = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.BaseUri.AbsoluteUri;
                uri = uri.Replace("Services.REST/RulesEngineService.svc", "");

                downloadUrl = Path.Combine(uri, "Download\\BusinessRules", $"{newDirectoryIdentifier}.zip");
            }

            return folderPath;
        }

        /// <summary>
        /// Enumerates the global assembly cache through the Fusion COM interfaces declared below.
        /// </summary>
        internal class CacheEnum
        {
            internal CacheEnum()
            {
            }

            internal bool GetGACCache(ArrayList al)
            {
                // The GAC pass runs first. If it fails, the native-image pass is skipped and false
                // is returned.
                return GetGACCache(al, false) && GetGACCache(al, true);
            }

            /// <summary>
            /// Walks one cache until GetNextAssembly returns a nonzero result, adding a
            /// CachListItem for each assembly whose display name is not already listed. Display
            /// names include version, culture, public key token and public key.
            /// </summary>
            private bool GetGACCache(ArrayList al, bool loadNativeImage)
            {
                CacheFlags cacheFlags = loadNativeImage ? CacheFlags.ASM_CACHE_ZAP : CacheFlags.ASM_CACHE_GAC;
                NameDisplayFlags displayFlags = NameDisplayFlags.ASM_DISPLAYF_VERSION | NameDisplayFlags.ASM_DISPLAYF_CULTURE | NameDisplayFlags.ASM_DISPLAYF_PUBLIC_KEY_TOKEN | NameDisplayFlags.ASM_DISPLAYF_PUBLIC_KEY;
                IAssemblyEnum assemblyEnum;
                if (Controllers.GetEnumerator(out assemblyEnum, IntPtr.Zero, IntPtr.Zero, cacheFlags, IntPtr.Zero) != 0)
                {
                    return false;
                }
                IAssemblyName assemblyName = null;
                // Both 256-character buffers are reused for every assembly, and each capacity is
                // passed in as the length.
                StringBuilder name = new StringBuilder(256);
                StringBuilder displayName = new StringBuilder(256);
                int hr;
                do
                {
                    hr = assemblyEnum.GetNextAssembly(IntPtr.Zero, out assemblyName, 0);
                    if (hr == 0)
                    {
                        bool isNew = true;
                        uint nameLength = (uint)name.Capacity;
                        assemblyName.GetName(ref nameLength, name);
                        uint displayNameLength = (uint)displayName.Capacity;
                        assemblyName.GetDisplayName(displayName, ref displayNameLength, displayFlags);
                        uint versionHi, versionLow;
                        assemblyName.GetVersion(out versionHi, out versionLow);
                        // Each 32-bit half packs two 16-bit version parts, high word first.
                        // Example: versionHi 0x00040000 and versionLow 0 give version 4.0.0.0.
                        ushort major = (ushort)(versionHi >> 16);
                        ushort minor = (ushort)(versionHi & 0xFFFF);
                        ushort build = (ushort)(versionLow >> 16);
                        ushort revision = (ushort)(versionLow & 0xFFFF);
                        CachListItem item = new CachListItem(name.ToString(), displayName.ToString(), major, minor, build, revision);
                        // Linear duplicate check on FullName, so an assembly present in both
                        // caches is listed once.
                        for (int i = 0; i < al.Count; i++)
                        {
                            if (((CachListItem)al[i]).FullName == item.FullName)
                            {
                                isNew = false;
                                break;
                            }
                        }
                        if (isNew)
                        {
                            al.Add(item);
                        }
                        // Each name object is released as soon as it has been read.
                        Marshal.ReleaseComObject(assemblyName);
                        assemblyName = null;
                    }
                } while (hr == 0);
                return true;
            }

            /// <summary>
            /// Read-only record of one cache entry: short name, display name and the four version
            /// parts.
            /// </summary>
            internal class CachListItem
            {
                private readonly ushort _major;
                private readonly ushort _minor;
                private readonly ushort _revision;
                private readonly ushort _build;
                private readonly string _asmName = string.Empty;
                private readonly string _fullName = string.Empty;

                internal string Name
                {
                    get { return _asmName; }
                }

                internal string FullName
                {
                    get { return _fullName; }
                }

                internal ushort Major
                {
                    get { return _major; }
                }

                internal ushort Minor
                {
                    get { return _minor; }
                }

                internal ushort Revision
                {
                    get { return _revision; }
                }

                internal ushort Build
                {
                    get { return _build; }
                }

                internal CachListItem(string asmName, string asmFullName, ushort major, ushort minor, ushort build, ushort revision)
                {
                    _asmName = asmName;
                    _major = major;
                    _minor = minor;
                    _build = build;
                    _revision = revision;
                    _fullName = asmFullName;
                }
            }

            /// <summary>
            /// Cache selector passed to the enumerator; this code uses ZAP for native images and
            /// GAC for the global cache.
            /// </summary>
            [Flags]
            internal enum CacheFlags : uint
            {
                ASM_CACHE_ZAP = 1u,
                ASM_CACHE_GAC = 2u,
                ASM_CACHE_DOWNLOAD = 4u,
            }

            /// <summary>
            /// Fusion.dll entry point that creates the cache enumerator; a nonzero HRESULT means it
            /// failed.
            /// </summary>
            internal static class Controllers
            {
                [DllImport("Fusion.dll", EntryPoint = "CreateAssemblyEnum", CharSet = CharSet.Auto)]
                public static extern int GetEnumerator(out IAssemblyEnum ppAsmCache, IntPtr pAppCtx, IntPtr pName, CacheFlags dwFlags, IntPtr pvReserved);
            }

            /// <summary>
            /// COM view of the enumerator. PreserveSig on GetNextAssembly returns its HRESULT, so
            /// the loop can stop on a nonzero value instead of catching an exception.
            /// </summary>
            [ComImport]
            [Guid("21b8916c-f28e-11d2-a473-00c04f8ef448")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            internal interface IAssemblyEnum
            {
                [PreserveSig]
                int GetNextAssembly(IntPtr reservedPassZero, out IAssemblyName asmName, uint flagsPassZero);
                void Reset();
                IAssemblyEnum Clone();
            }

            /// <summary>
            /// COM view of an assembly name. Calls bind by vtable slot, so the declared method
            /// order must stay as it is; the stub entries hold the places of methods not called
            /// here.
            /// </summary>
            [ComImport]
            [Guid("CD193BC0-B4BC-11d2-9833-00C04FC31D2E")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            internal interface IAssemblyName
            {
                void SetProperty_StubOnly_InvalidArgList_Do_Not_Call();
                void GetProperty_StubOnly_InvalidArgList_Do_Not_Call();
                void Finalize();
                void GetDisplayName(StringBuilder displayName, ref uint cch, NameDisplayFlags flags);
                void BindToObject_StubOnly_InvalidArgList_Do_Not_Call();
                void GetName(ref uint cch, StringBuilder name);
                void GetVersion(out uint versionHi, out uint versionLow);
                void IsEqual(IAssemblyName pName, uint cmpFlags);
                IAssemblyName Clone();
            }

            /// <summary>
            /// Flags choosing which parts GetDisplayName includes in the returned name.
            /// </summary>
            [Flags]
            internal enum NameDisplayFlags : uint
            {
                ASM_DISPLAYF_VERSION = 1u,
                ASM_DISPLAYF_CULTURE = 2u,
                ASM_DISPLAYF_PUBLIC_KEY_TOKEN = 4u,
                ASM_DISPLAYF_PUBLIC_KEY = 8u,
                ASM_DISPLAYF_CUSTOM = 16u,
                ASM_DISPLAYF_PROCESSORARCHITECTURE = 32u,
                ASM_DISPLAYF_LANGUAGEID = 64u,
            }
        }
    }
}
