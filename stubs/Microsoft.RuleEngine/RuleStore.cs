// Stand-in for the integration server's SDK (Microsoft.RuleEngine): the rule store and deployment
// driver of a rules database. It reads no database: each (server, database) has one store held in
// memory, empty until policies and vocabularies are saved to it. Saved policies keep their rules
// language (BRL) so GetRuleSetAsBrl gives it back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.RuleEngine
{
    public abstract class RuleStore
    {
        public enum Filter { All, None }
    }

    public class SqlRuleStore : RuleStore
    {
        internal readonly List<RuleSet> RuleSets = new List<RuleSet>();
        internal readonly List<Vocabulary> Vocabularies = new List<Vocabulary>();
        internal readonly HashSet<string> Deployed = new HashSet<string>();
        internal readonly Dictionary<string, TrackingConfiguration> Tracking = new Dictionary<string, TrackingConfiguration>();
        internal readonly List<RuleSetInfo> History = new List<RuleSetInfo>();

        /// <summary>
        /// The filter is ignored and every held policy is listed, while the real store narrows the
        /// list by it.
        /// </summary>
        public RuleSetInfoCollection GetRuleSets(Filter filter)
        {
            var result = new RuleSetInfoCollection();
            lock (RuleSets) { result.AddRange(RuleSets.Select(r => r.Info)); }
            return result;
        }

        public RuleSet GetRuleSet(RuleSetInfo ruleSetInfo)
        {
            lock (RuleSets) { return RuleSets.FirstOrDefault(r => r.Key == ruleSetInfo.Key); }
        }

        public byte[] GetRuleSetAsBrl(RuleSetInfo ruleSetInfo)
        {
            var ruleSet = GetRuleSet(ruleSetInfo);
            if (ruleSet == null)
            {
                throw new ArgumentException("No such rule set: " + ruleSetInfo.Key);
            }
            var brl = new XElement(BusinessRulesLanguageConverter.Brl + "brl", ruleSet.ToBrl());
            return Encoding.UTF8.GetBytes(brl.ToString());
        }

        /// <summary>
        /// As in GetRuleSets, the filter is ignored.
        /// </summary>
        public VocabularyInfoCollection GetVocabularies(Filter filter)
        {
            var result = new VocabularyInfoCollection();
            lock (Vocabularies) { result.AddRange(Vocabularies.Select(v => v.Info)); }
            return result;
        }

        public Vocabulary GetVocabulary(VocabularyInfo vocabularyInfo)
        {
            lock (Vocabularies) { return Vocabularies.FirstOrDefault(v => v.Key == vocabularyInfo.Key); }
        }

        public void Add(RuleSet ruleSet)
        {
            lock (RuleSets)
            {
                RuleSets.RemoveAll(r => r.Key == ruleSet.Key);
                RuleSets.Add(ruleSet);
            }
        }

        public void Save(RuleSetDictionary ruleSets)
        {
            foreach (RuleSet ruleSet in ruleSets.Values)
            {
                Add(ruleSet);
            }
        }

        public void Save(VocabularyDictionary vocabularies)
        {
            lock (Vocabularies)
            {
                foreach (Vocabulary vocabulary in vocabularies.Values)
                {
                    Vocabularies.RemoveAll(v => v.Key == vocabulary.Key);
                    Vocabularies.Add(vocabulary);
                }
            }
        }

        public void Remove(RuleSetInfo ruleSetInfo)
        {
            lock (RuleSets) { RuleSets.RemoveAll(r => r.Key == ruleSetInfo.Key); }
        }

        public void Publish(RuleSetInfo ruleSetInfo)
        {
            var ruleSet = GetRuleSet(ruleSetInfo);
            if (ruleSet != null)
            {
                ruleSet.Published = true;
            }
        }
    }

    public class RuleSetDeploymentDriver
    {
        private static readonly Dictionary<string, SqlRuleStore> Stores = new Dictionary<string, SqlRuleStore>();
        private readonly SqlRuleStore store;

        public RuleSetDeploymentDriver(string server, string database)
        {
            lock (Stores)
            {
                string key = server + "|" + database;
                if (!Stores.TryGetValue(key, out store))
                {
                    store = new SqlRuleStore();
                    Stores.Add(key, store);
                }
            }
        }

        public RuleStore GetRuleStore()
        {
            return store;
        }

        public RuleSetDeploymentHistoryToken GetDeploymentHistoryToken()
        {
            lock (store.Deployed) { return new RuleSetDeploymentHistoryToken(store.History.Count); }
        }

        /// <summary>The rule sets deployed or undeployed after the token, oldest first.</summary>
        public ICollection GetDeploymentHistory(RuleSetDeploymentHistoryToken token)
        {
            lock (store.Deployed) { return store.History.Skip((int)Math.Max(0, token.Token)).ToList(); }
        }

        public bool IsRuleSetDeployed(RuleSetInfo ruleSetInfo)
        {
            lock (store.Deployed) { return store.Deployed.Contains(ruleSetInfo.Key); }
        }

        /// <summary>
        /// The key is marked deployed and logged whether or not the policy is published or even
        /// held in the store, while the real driver refuses to deploy a policy that is not
        /// published.
        /// </summary>
        public void Deploy(RuleSetInfo ruleSetInfo)
        {
            lock (store.Deployed) { store.Deployed.Add(ruleSetInfo.Key); store.History.Add(ruleSetInfo); }
        }

        public void Undeploy(RuleSetInfo ruleSetInfo)
        {
            lock (store.Deployed) { store.Deployed.Remove(ruleSetInfo.Key); store.History.Add(ruleSetInfo); }
        }

        public TrackingConfiguration GetTrackingConfigForRuleSet(RuleSetInfo ruleSetInfo)
        {
            lock (store.Tracking)
            {
                TrackingConfiguration configuration;
                if (!store.Tracking.TryGetValue(ruleSetInfo.Key, out configuration))
                {
                    configuration = new RuleSetTrackingConfiguration(Guid.NewGuid(), 0);
                    store.Tracking.Add(ruleSetInfo.Key, configuration);
                }
                return configuration;
            }
        }

        public void SetTrackingConfigForRuleSet(RuleSetInfo ruleSetInfo, RuleSetTrackingConfiguration configuration)
        {
            lock (store.Tracking) { store.Tracking[ruleSetInfo.Key] = configuration; }
        }
    }

    public class RuleSetDeploymentHistoryToken
    {
        public RuleSetDeploymentHistoryToken(long token)
        {
            Token = token;
        }

        public long Token { get; }
    }

    public class TrackingConfiguration
    {
        public Guid RuleSetGuid { get; protected set; }
        public bool TrackFactActivity { get; protected set; }
        public bool TrackRuleFirings { get; protected set; }
        public bool TrackConditionEvaluation { get; protected set; }
        public bool TrackAgendaUpdates { get; protected set; }
    }

    /// <summary>Tracking options as the callers pack them: fact activity 1, rule firings 2, condition evaluation 4, agenda updates 8.</summary>
    public class RuleSetTrackingConfiguration : TrackingConfiguration
    {
        public RuleSetTrackingConfiguration(Guid ruleSetGuid, int trackingOptions)
        {
            RuleSetGuid = ruleSetGuid;
            TrackFactActivity = (trackingOptions & 1) != 0;
            TrackRuleFirings = (trackingOptions & 2) != 0;
            TrackConditionEvaluation = (trackingOptions & 4) != 0;
            TrackAgendaUpdates = (trackingOptions & 8) != 0;
        }
    }

    public class RuleSetInfo
    {
        public RuleSetInfo(string name, int majorRevision, int minorRevision)
        {
            Name = name;
            MajorRevision = majorRevision;
            MinorRevision = minorRevision;
            // ModifiedTime is when this object was made, and RuleSet.Info makes a new one on each
            // call, so a listed policy shows the time of the listing rather than of its last
            // change, as the real store gives.
            ModifiedTime = DateTime.Now;
        }

        public string Name { get; }
        public int MajorRevision { get; }
        public int MinorRevision { get; }
        public bool Published { get; internal set; }
        public string Description { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime ModifiedTime { get; set; }

        internal string Key => Name + "|" + MajorRevision + "|" + MinorRevision;
    }

    public class RuleSetInfoCollection : List<RuleSetInfo>
    {
    }

    public class VocabularyInfo
    {
        public VocabularyInfo(string name, int majorRevision, int minorRevision)
        {
            Name = name;
            MajorRevision = majorRevision;
            MinorRevision = minorRevision;
            ModifiedTime = DateTime.Now;
        }

        public string Name { get; }
        public int MajorRevision { get; }
        public int MinorRevision { get; }
        public bool Published { get; set; }
        public string Description { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime ModifiedTime { get; set; }

        internal string Key => Name + "|" + MajorRevision + "|" + MinorRevision;
    }

    public class VocabularyInfoCollection : List<VocabularyInfo>
    {
    }
}
