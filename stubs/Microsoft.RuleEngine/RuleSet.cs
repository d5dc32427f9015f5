// Stand-in for the integration server's SDK (Microsoft.RuleEngine): policies (rule sets), their
// rules, vocabularies, and the converter between them and the rules language (BRL). Only the parts
// the code reads are taken from the BRL: names, versions, rule names, vocabulary definitions and
// their format strings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.RuleEngine
{
    public class RuleSet
    {
        private readonly XElement brl;
        private readonly int majorRevision;
        private readonly int minorRevision;

        internal RuleSet(XElement brl)
        {
            this.brl = brl;
            Name = (string)brl.Attribute("name");
            var version = brl.Element(BusinessRulesLanguageConverter.Brl + "version");
            majorRevision = (int?)version?.Attribute("major") ?? 1;
            minorRevision = (int?)version?.Attribute("minor") ?? 0;
            foreach (var rule in brl.Elements(BusinessRulesLanguageConverter.Brl + "rule"))
            {
                var name = (string)rule.Attribute("name");
                // Each Rule is built from its name alone, so Priority starts at 0 and Active at
                // true whatever the rule's BRL holds.
                Rules[name] = new Rule(name);
            }
        }

        public string Name { get; set; }

        /// <summary>The rules by name.</summary>
        public Hashtable Rules { get; } = new Hashtable();

        internal bool Published { get; set; }

        internal string Key => new RuleSetInfo(Name, majorRevision, minorRevision).Key;

        internal RuleSetInfo Info => new RuleSetInfo(Name, majorRevision, minorRevision) { Published = Published };

        /// <summary>
        /// Only Name is written back into the copy: rules added to or removed from Rules, and
        /// changes to a rule's Active or Priority, are lost on save, whereas the real converter
        /// writes the policy as it now stands.
        /// </summary>
        internal XElement ToBrl()
        {
            var copy = new XElement(brl);
            copy.SetAttributeValue("name", Name);
            return copy;
        }
    }

    public class Rule
    {
        internal Rule(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool Active { get; set; } = true;

        public int Priority { get; set; }
    }

    public class Vocabulary
    {
        private readonly XElement brl;

        internal Vocabulary(XElement brl)
        {
            this.brl = brl;
            Id = (string)brl.Attribute("id");
            var version = brl.Element(BusinessRulesLanguageConverter.Brl + "version");
            Info = new VocabularyInfo((string)brl.Attribute("name"), (int?)version?.Attribute("major") ?? 1, (int?)version?.Attribute("minor") ?? 0);
            Definitions = brl.Elements(BusinessRulesLanguageConverter.Brl + "vocabularydefinition").Select(d => new VocabularyDefinition(d)).ToList();
        }

        public string Id { get; }

        public IList<VocabularyDefinition> Definitions { get; }

        internal VocabularyInfo Info { get; }

        internal string Key => Info.Key;

        internal XElement ToBrl() => new XElement(brl);
    }

    public class VocabularyDefinition
    {
        internal VocabularyDefinition(XElement brl)
        {
            Id = (string)brl.Attribute("id");
            Name = (string)brl.Attribute("name");
            Description = (string)brl.Attribute("description");
            FormatStrings = brl.Elements(BusinessRulesLanguageConverter.Brl + "formatstring").Select(f => new FormatString(f.Value)).ToList();
        }

        public string Id { get; }

        public string Name { get; }

        public string Description { get; }

        public IList<FormatString> FormatStrings { get; }
    }

    public class FormatString
    {
        internal FormatString(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }

    public class RuleSetDictionary : Dictionary<string, RuleSet>
    {
        internal void Add(RuleSet ruleSet)
        {
            this[ruleSet.Key] = ruleSet;
        }
    }

    public class VocabularyDictionary : Dictionary<string, Vocabulary>
    {
        public void Add(Vocabulary vocabulary)
        {
            this[vocabulary.Key] = vocabulary;
        }
    }

    /// <summary>Reads and writes policies and vocabularies as rules language (BRL) documents.</summary>
    public class BusinessRulesLanguageConverter
    {
        internal static readonly XNamespace Brl = "http://schemas.microsoft.com/businessruleslanguage/2002";

        public void Load(Stream stream, out VocabularyDictionary vocabularies, out RuleSetDictionary ruleSets)
        {
            var root = XDocument.Load(stream).Root;
            vocabularies = new VocabularyDictionary();
            ruleSets = new RuleSetDictionary();
            foreach (var vocabulary in root.Elements(Brl + "vocabulary"))
            {
                vocabularies.Add(new Vocabulary(vocabulary));
            }
            foreach (var ruleSet in root.Elements(Brl + "ruleset"))
            {
                ruleSets.Add(new RuleSet(ruleSet));
            }
        }

        public void Save(Stream stream, VocabularyDictionary vocabularies, RuleSetDictionary ruleSets)
        {
            var root = new XElement(Brl + "brl");
            if (vocabularies != null)
            {
                root.Add(vocabularies.Values.Select(v => v.ToBrl()));
            }
            if (ruleSets != null)
            {
                root.Add(ruleSets.Values.Select(r => r.ToBrl()));
            }
            new XDocument(root).Save(stream);
        }
    }
}
