/*
 * Turns Business Rules Language XML into readable text: the conditions of a rule become a tree of
 * BRETreeItem nodes and its actions become a list of strings. The constructor first records each
 * binding as a display prefix, then loads every vocabulary definition from the rule engine's SQL
 * store; a definition's first format string serves as a template with {0}, {1} placeholders.
 * GetConditionActionDataByRuleName walks each rule, gathering (level, text) pairs for conditions
 * and one string per action in instance fields. It then folds the pairs into a tree. The Process*
 * helpers share the binding maps and vocabulary cache and call each other recursively for
 * functions, arguments, constructors and arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Xml.Linq;
using System.Xml.XPath;

using Microsoft.Win32;
using Microsoft.RuleEngine;

namespace Zalvofen.RenreTro.BusinessService.Utility.BusinessRules
{
	/// <summary>
	/// Holds per-instance state: the binding maps and vocabulary cache are fixed after
	/// construction, while the condition, action and operator lists are rebuilt on each call to
	/// GetConditionActionDataByRuleName.
	/// </summary>
	internal class RuleLanguageParser
	{
        /// <summary>
        /// Policy XML with the default namespace declaration removed, so that unqualified names
        /// such as "rule", "brl" and "compare" match elements in the LINQ to XML and XPath lookups.
        /// </summary>
        private readonly string _brlXmlContent;
        /// <summary>
        /// Literal attribute text cut out of the XML by a plain string replace, so it only matches
        /// when the declaration is written exactly this way, with double quotes.
        /// </summary>
        private const string XML_ROOT_NAMESPACE = "xmlns=\"http://schemas.microsoft.com/businessruleslanguage/2002\"";
        /// <summary>
        /// Culture-dependent date and time pattern built from the short date and short time
        /// patterns, for example "M/d/yyyy h:mm tt" under en-US; it is used for every datetime
        /// shown in condition or action text.
        /// </summary>
        private string _dateTimeFormat;
        /// <summary>
        /// Flat condition list in document order. The integer part of a key is the nesting depth
        /// and a fraction of .01 marks a compare at that depth, for example 1.01 for a compare
        /// directly under a rule and 2 for an AND one level down. GenerateConditionTreeData relies
        /// on this encoding.
        /// </summary>
        private List<KeyValuePair<decimal, string>> _conditionNodeItems;
        /// <summary>
        /// Maps a datarow binding ref to a "dataset.table." prefix, filled by PopulateBindingsInfo.
        /// </summary>
        private readonly Dictionary<string, string> _dataRowsRef;
        /// <summary>
        /// Maps a class binding ref to a "class." prefix that is placed in front of member names.
        /// </summary>
        private readonly Dictionary<string, string> _classRef;
        /// <summary>
        /// Maps an xmldocument binding ref to its document type, optionally followed by
        /// ":selectoralias/".
        /// </summary>
        private readonly Dictionary<string, string> _xmlRef;
        /// <summary>
        /// Action text for the rules processed, one entry per child of each "then" element,
        /// including entries for unrecognised actions.
        /// </summary>
        private StringList _actionNodeItems;
        /// <summary>
        /// Vocabulary definitions keyed "vocabularyId;definitionId", the same key shape that
        /// GetVocabularyDisplayData builds from a vocabularylink's uri and element attributes.
        /// </summary>
        private readonly Dictionary<string, VocabularyDefinition> _vocabularyDefinitions;
        /// <summary>
        /// Collects the uppercased AND/OR/NOT operators met while walking a rule's conditions; it
        /// is reset for each rule element.
        /// </summary>
        private List<string> _lstProcessData;

        /// <summary>
        /// Every collection is created before PopulateBindingsInfo and BuildVocabularyCache run,
        /// because both of those fill fields. The order of the last two calls does not matter,
        /// since neither reads what the other writes.
        /// </summary>
        public RuleLanguageParser(string brlXmlContent, string rulesDbSqlInstance, string rulesDbName)
        {
            // Reads the current culture once, at construction, so a later change of culture does
            // not alter the format used by this instance.
            _dateTimeFormat = string.Format("{0} {1}", CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern);
            _vocabularyDefinitions = new Dictionary<string, VocabularyDefinition>();
            _conditionNodeItems = new List<KeyValuePair<decimal, string>>();
            _actionNodeItems = new StringList();
            _lstProcessData = new List<string>();
            _dataRowsRef = new Dictionary<string, string>();
            _classRef = new Dictionary<string, string>();
            _xmlRef = new Dictionary<string, string>();
            // The namespace must be removed before PopulateBindingsInfo parses the content, or
            // Descendants("brl") and the other unqualified lookups would find nothing.
            _brlXmlContent = brlXmlContent.Replace(XML_ROOT_NAMESPACE, "");
            PopulateBindingsInfo(_brlXmlContent);
            // Opens a rule store connection and reads every vocabulary, so construction costs a
            // database round trip and throws if the store is unreachable.
            BuildVocabularyCache(rulesDbSqlInstance, rulesDbName);
        }

        /// <summary>
        /// Returns the root of the condition tree and gives the action strings through actionItems.
        /// A null ruleName processes every rule in the policy, and all of them then land in the
        /// same flat list and tree. A name that matches no rule gives a null root and an empty
        /// action list.
        /// </summary>
        internal BRETreeItem GetConditionActionDataByRuleName(string ruleName, out StringList actionItems)
        {
            // Both lists are recreated, so results from an earlier call never leak into this one.
            // A list returned earlier through actionItems keeps its old contents.
            _conditionNodeItems = new List<KeyValuePair<decimal, string>>();
            _actionNodeItems = new StringList();

            // Each streamed rule is serialised with ToString and read again, so the XmlReader
            // below sees a fragment whose first element is the rule itself.
            foreach (var rule in XmlUtils.StreamElements(false, _brlXmlContent, null, "rule"))
            {
                int ruleLevel = 0;
                using (XmlReader xmlReader = XmlReader.Create(new StringReader(rule.ToString())))
                {
                    while (xmlReader.Read())
                    {
                        if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "rule")
                        {
                            _lstProcessData = new List<string>();
                            // ReadFrom consumes the whole rule subtree and moves the reader past
                            // it.
                            var node = XNode.ReadFrom(xmlReader) as XElement;
                            // The name filter is applied only after _lstProcessData has been
                            // reset, so skipped rules still clear it.
                            if (ruleName != null && node != null && node.Attribute("name").Value != ruleName) continue;
                            if (node == null) continue;
                            // Conditions are processed before actions, so a rule's condition pairs
                            // are already in _conditionNodeItems when its actions are added.
                            ProcessConditionData(node, ruleLevel);
                            var thenNode = node.XPathSelectElement("./then");
                            if (thenNode == null) continue;
                            // A rule with no "then" element contributes conditions only.
                            ProcessActionData(thenNode, ruleLevel);
                        }
                    }
                }
            }

            // The tree is built once, after every matching rule has been walked, from the combined
            // flat list.
            var rootNode = GenerateConditionTreeData(_conditionNodeItems);
            actionItems = _actionNodeItems;
            return rootNode;
        }

        /// <summary>
        /// Maps each action element to one display string and appends it to _actionNodeItems. Names
        /// not handled by the switch still add an entry, which is an empty string. The level
        /// parameter is not used to position actions.
        /// </summary>
        private void ProcessActionData(XElement actionElement, int level)
        {
            // Only direct children of "then" are visited; nested structure inside an action is
            // handled by the helper chosen for it.
            foreach (var action in actionElement.Elements())
            {
                var returnString = string.Empty;
                switch (action.Name.LocalName)
                {
                    case "function":
                        returnString = ProcessActionFunction(action);
                        break;
                    case "assert":
                        returnString = action.Name.LocalName + "  " + ProcessActionOthers(action);
                        break;
                    case "clear":
                        returnString = action.Name.LocalName;
                        break;
                    case "halt":
                        returnString = ProcessHalt(action);
                        break;
                    case "retractbytype":
                        returnString = "retract all objects of type  " + ProcessActionOthers(action);
                        break;
                    case "retract":
                        returnString = action.Name.LocalName + "  " + ProcessRetract(action);
                        break;
                    case "update":
                        returnString = action.Name.LocalName + "  " + ProcessActionOthers(action);
                        break;
                    case "arithmetic":
                        returnString = ProcessArithmetic(action);
                        break;
                    case "day":
                        returnString = ProcessConditionDateTime(action);
                        break;
                    case "dayofweek":
                        returnString = ProcessConditionDateTime(action);
                        break;
                    case "hour":
                        returnString = ProcessConditionDateTime(action);
                        break;
                    case "minute":
                        returnString = ProcessConditionDateTime(action);
                        break;
                    case "second":
                        returnString = ProcessConditionDateTime(action);
                        break;
                    case "month":
                        returnString = ProcessConditionDateTime(action);
                        break;
                    case "year":
                        returnString = ProcessConditionDateTime(action);
                        break;
                    case "timeofday":
                        returnString = ProcessConditionDateTime(action);
                        break;
                    case "findall":
                        returnString = ProcessPattern(action);
                        break;
                    case "findfirst":
                        returnString = ProcessPattern(action);
                        break;
                    case "executor":
                        returnString = ProcessExecutor(action);
                        break;
                }

                // Added whatever the case, so the action list has exactly one entry per child
                // element of "then".
                _actionNodeItems.Add(returnString);
            }
        }

        /// <summary>
        /// Fills a function's vocabulary template with its argument values. Zero-based placeholder
        /// {i} takes the value of XPath argument[i+1]; for example, template "Set {0} to {1}" with
        /// constant arguments "Total" and "5" gives "Set Total to 5". A null template from
        /// ProcessFunction is returned unchanged.
        /// </summary>
        private string ProcessActionFunction(XElement functionElement)
        {
            var constant = string.Empty;
            // When the function has a vocabularylink, this is the raw template with placeholders;
            // otherwise it is already the binding-based text and usually contains no placeholders
            // to replace.
            var returnString = ProcessFunction(functionElement);
            if (returnString == null) return returnString;
            // The union counts the arguments under all three member kinds, so a function whose
            // member has three arguments gives three iterations.
            var argumentCount = Convert.ToInt32(functionElement.XPathSelectElements("./xmldocumentmember/argument | ./classmember/argument | ./datarowmember/argument").Count());
            for (var i = 0; i < argumentCount; i++)
            {
                var argumentIndex = i + 1;
                // XPath positions start at 1, hence argumentIndex. Only a constant that is a
                // direct child of the argument is matched here.
                var argumentElement = functionElement.XPathSelectElement(string.Format("./xmldocumentmember/argument[{0}]/constant | ./classmember/argument[{0}]/constant | ./datarowmember/argument[{0}]/constant", argumentIndex));
                if (argumentElement != null)
                {
                    constant = ProcessConstant(argumentElement);
                }
                // An arithmetic argument takes precedence over a constant, because it is evaluated
                // after the constant and overwrites the value.
                var arithmeticElement = functionElement.XPathSelectElement(string.Format("./xmldocumentmember/argument[{0}]/arithmetic | ./classmember/argument[{0}]/arithmetic | ./datarowmember/argument[{0}]/arithmetic", argumentIndex));
                if (arithmeticElement != null)
                {
                    // The argument element itself is passed on, because ProcessArithmeticElement
                    // searches the descendants of the element it receives and would not see an
                    // arithmetic that is the root.
                    arithmeticElement = functionElement.XPathSelectElement(string.Format("./xmldocumentmember/argument[{0}] | ./classmember/argument[{0}] | ./datarowmember/argument[{0}]", argumentIndex));
                    constant = ProcessArithmeticElement(arithmeticElement);
                }
                // Replacement happens only when the template contains that placeholder, so surplus
                // arguments are ignored.
                if (!returnString.Contains("{" + i + "}")) continue;
                returnString = returnString.Replace("{" + i + "}", constant);
            }
            return returnString;
        }

        /// <summary>
        /// Retract is shown the same way as other object actions. ProcessActionData prefixes the
        /// result with the word "retract".
        /// </summary>
        private string ProcessRetract(XElement objElement)
        {
            var displayData = string.Empty;

            return ProcessActionOthers(objElement);
        }

        /// <summary>
        /// Fills the halt vocabulary template's single placeholder with a phrase chosen from the
        /// clearagenda boolean. Without a vocabularylink the template is empty and so is the
        /// result.
        /// </summary>
        private string ProcessHalt(XElement objElement)
        {
            var displayData = string.Empty;
            var vocabularyDisplayData = string.Empty;

            if (objElement.XPathSelectElement("./vocabularylink") != null)
                vocabularyDisplayData = GetVocabularyDisplayData(objElement.Element("vocabularylink").Attribute("uri"), objElement.Element("vocabularylink").Attribute("element"));
            // Only the exact text "true" selects "clear all rule firings"; a missing element,
            // "false" or "True" all give "do not clear".
            var param = (string)objElement.XPathSelectElement("./clearagenda/constant/boolean") == "true" ? "clear all rule firings" : "do not clear";
            return
            string.Format(vocabularyDisplayData, param);
        }

        /// <summary>
        /// Describes the object an assert, update or retract acts on. The text from the object
        /// element is replaced by the documenttype's document name when that is present. A selector
        /// other than "/" is appended after a colon; for example, document "Order" with selector
        /// "/Order/Line" gives "Order:/Order/Line".
        /// </summary>
        private string ProcessActionOthers(XElement oXElement)
        {
            var objectInfo = String.Empty;
            var documentType = oXElement.XPathSelectElement("./documenttype");
            // The action element itself is passed, so ProcessObject matches its "./object" child
            // through its nested-object branch.
            if (oXElement.XPathSelectElement("./object") != null)
                objectInfo = ProcessObject(oXElement);

            // Without a documenttype the result depends on the object alone, and is empty when the
            // action has no object either.
            if (documentType == null) return objectInfo;
            if (documentType.Attribute("document") != null)
                objectInfo = documentType.Attribute("document").Value;
            // The root selector "/" is left out because it adds nothing to the document name.
            if (documentType.Attribute("selector") != null && (string)documentType.Attribute("selector") != "/")
                objectInfo = objectInfo + ":" + documentType.Attribute("selector").Value;
            return objectInfo;
        }

        /// <summary>
        /// Returns the string value of the named child, or an empty string when there is no such
        /// child, so callers can chain lookups with IsNullOrEmpty.
        /// </summary>
        private string GetElementValue(XElement el, string elementName)
        {
            var elementValue = string.Empty;
            if (el.Element(elementName) != null)
                elementValue = (string)el.Element(elementName);
            return elementValue;
        }

        /// <summary>
        /// Walks a condition subtree with a forward-only reader and adds (level, text) pairs to
        /// _conditionNodeItems. Each call raises the depth by one, so the rule passed at level 0
        /// yields compares at 1.01. The children of an AND/OR/NOT are walked by recursion, which
        /// places them one level deeper. Date, match, range and exists conditions are added at the
        /// plain integer depth.
        /// </summary>
        private void ProcessConditionData(XElement e, int depthLevel)
        {
            var conditionLevel = 0;
            // The increment happens on entry, so the caller's level is the parent's depth and this
            // subtree sits one below it.
            depthLevel++;
            string lhs = string.Empty;
            string rhs = string.Empty;
            string returnString = string.Empty;
            using (XmlReader xmlReader = XmlReader.Create(new StringReader(e.ToString())))
            {
                while (xmlReader.Read())
                {
                    XElement node = null;
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "compare")
                    {
                        node = XNode.ReadFrom(xmlReader) as XElement;

                        if (node != null)
                        {

                            // The first attribute of the compare is taken as the operator name,
                            // for example "equal" becomes "is equal to". Operator text therefore
                            // depends on attribute order.
                            string opertorValue = OperatorSymbol(node.FirstAttribute.Value);
                            lhs = ProcessLhsRhsData(node.Element("lhs"));
                            rhs = ProcessLhsRhsData(node.Element("rhs"));
                            returnString = string.Format("{0} {1} {2}", lhs, opertorValue, rhs);
                            // conditionLevel stays 0, so (0 + 1) / 100 always adds .01; at depth 2
                            // the key is 2.01. The decimal division keeps the fraction exact for
                            // the equality tests in GenerateConditionTreeData.
                            _conditionNodeItems.Add(new KeyValuePair<decimal, string>(depthLevel + Convert.ToDecimal(conditionLevel + 1) / 100, returnString));
                        }
                    }

                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        if (xmlReader.Name == "and" || xmlReader.Name == "or" || xmlReader.Name == "not")
                        {
                            _lstProcessData.Add(CapitalizeOperator(xmlReader.Name));
                            // The operator entry sits at depthLevel + 1, the same integer depth
                            // its children will get after the recursive call increments the level,
                            // and with no .01 fraction. GenerateConditionTreeData uses this to
                            // start a new tree node.
                            _conditionNodeItems.Add(new KeyValuePair<decimal, string>(depthLevel + 1, CapitalizeOperator(xmlReader.Name)));
                            // ReadFrom takes the whole operator subtree off the reader, so its
                            // descendants are seen only through the recursion below and not a
                            // second time by this loop.
                            node = XNode.ReadFrom(xmlReader) as XElement;
                            if (node != null)
                            {
                                foreach (var element in node.Elements())
                                {
                                    // Each direct child is walked separately. For example, an OR
                                    // inside an AND at depth 2 is recorded at 3, and its compares
                                    // at 3.01.
                                    ProcessConditionData(element, depthLevel);
                                }
                            }
                        }
                    }
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        // Temporal comparisons are consumed as a whole and rendered from their
                        // time1 to time3 values by the two-argument ProcessConditionDateTime.
                        if (xmlReader.Name == "after" || xmlReader.Name == "before" || xmlReader.Name == "between")
                        {
                            XElement dateelement = XNode.ReadFrom(xmlReader) as XElement;
                            ProcessConditionDateTime(dateelement, depthLevel);
                        }
                    }
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "match")
                    {
                        XElement matchelement = XNode.ReadFrom(xmlReader) as XElement;
                        ProcessMatchExpression(matchelement, depthLevel);
                    }
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "range")
                    {
                        XElement rangeexelement = XNode.ReadFrom(xmlReader) as XElement;
                        ProcessRange(rangeexelement, depthLevel);
                    }
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "exists")
                    {
                        var existnode = XNode.ReadFrom(xmlReader) as XElement;
                        ProcessExists(existnode, depthLevel);
                    }
                }
            }
        }
        /// <summary>
        /// Renders a range condition into the vocabulary template as {0} test value, {1} low bound
        /// and {2} high bound, then adds it at the plain depth. Each of the three parts is taken
        /// from arithmetic first, then a constant (bounds only), then a date period element; an
        /// empty result falls back to the period rendering.
        /// </summary>
        private void ProcessRange(XElement rangeElement, int depthLevel)
        {
            var returnString = string.Empty;
            if (rangeElement == null) return;
            XElement testvalueRange = null;
            XElement rangeHigh = null;
            XElement rangeLow = null;
            string testvaluevalue = string.Empty;
            string rangehighvalue = string.Empty;
            string rangelowvalue = string.Empty;
            var rangeX = string.Empty;
            // Requires a vocabularylink child; the template supplies both the wording and the
            // position of the three values.
            var displayData = GetVocabularyDisplayData(rangeElement.XPathSelectElement("./vocabularylink").Attribute("uri"), rangeElement.XPathSelectElement("./vocabularylink").Attribute("element"));
            if (rangeElement.XPathSelectElement("./testvalue/arithmetic") != null)
            {
                //Testvalue arethmetic setting
                testvaluevalue = ProcessArithmeticElement(rangeElement.XPathSelectElement("./testvalue"));
            }
            else if (rangeElement.XPathSelectElement("./testvalue") != null)
            {
                // For the test value only the arithmetic and period forms are read, so a constant
                // test value gives an empty {0}.
                testvalueRange = GetRangePeriodElement(rangeElement.XPathSelectElement("./testvalue"));
            }
            if (rangeElement.XPathSelectElement("./rangehigh/arithmetic") != null)
            {
                //Rangehigh arethmetic setting
                rangehighvalue = ProcessArithmeticElement(rangeElement.XPathSelectElement("./rangehigh"));
            }
            else
                if (rangeElement.XPathSelectElement("./rangehigh/constant") != null)
                {
                    rangehighvalue = ProcessConstant(rangeElement.XPathSelectElement("./rangehigh/constant"));
                }
                else if (rangeElement.XPathSelectElement("./rangehigh") != null)
                {
                    rangeHigh = GetRangePeriodElement(rangeElement.XPathSelectElement("./rangehigh"));
                }
            if (rangeElement.XPathSelectElement("./rangelow/arithmetic") != null)
            {
                //Rangelow arethmetic setting
                rangelowvalue = ProcessArithmeticElement(rangeElement.XPathSelectElement("./rangelow"));
            }
            else if (rangeElement.XPathSelectElement("./rangelow/constant") != null)
            {
                rangelowvalue = ProcessConstant(rangeElement.XPathSelectElement("./rangelow/constant"));
            }
            else if (rangeElement.XPathSelectElement("./rangelow") != null)
            {
                rangeLow = GetRangePeriodElement(rangeElement.XPathSelectElement("./rangelow"));
            }
            // ProcessRangePeriods returns an empty string for a null element, so a part with no
            // recognised form ends up empty rather than failing.
            if (string.IsNullOrEmpty(testvaluevalue))
                testvaluevalue = ProcessRangePeriods(testvalueRange);
            if (string.IsNullOrEmpty(rangehighvalue))
                rangehighvalue = ProcessRangePeriods(rangeHigh);
            if (string.IsNullOrEmpty(rangelowvalue))
                rangelowvalue = ProcessRangePeriods(rangeLow);
            // The argument order, test then low then high, must match the template's placeholders
            // {0}, {1} and {2}.
            returnString = string.Format(displayData, testvaluevalue, rangelowvalue, rangehighvalue);
            // Adding zero keeps the key at the plain integer depth, with no .01 compare marker.
            _conditionNodeItems.Add(new KeyValuePair<decimal, string>(depthLevel + Convert.ToDecimal(0), returnString));
        }
        /// <summary>
        /// Picks the first period child found, in the order year, month, day, dayofweek, hour,
        /// minute. It returns null when none of these is present, including when only a "second"
        /// child exists.
        /// </summary>
        private XElement GetRangePeriodElement(XElement rangeElement)
        {
            XElement rangePeriodElement = null;
            if (rangeElement.XPathSelectElement("./year") != null)
                rangePeriodElement = rangeElement.XPathSelectElement("./year");
            else if (rangeElement.XPathSelectElement("./month") != null)
                rangePeriodElement = rangeElement.XPathSelectElement("./month");
            else if (rangeElement.XPathSelectElement("./day") != null)
                rangePeriodElement = rangeElement.XPathSelectElement("./day");
            else if (rangeElement.XPathSelectElement("./dayofweek") != null)
                rangePeriodElement = rangeElement.XPathSelectElement("./dayofweek");
            else if (rangeElement.XPathSelectElement("./hour") != null)
                rangePeriodElement = rangeElement.XPathSelectElement("./hour");
            else if (rangeElement.XPathSelectElement("./minute") != null)
                rangePeriodElement = rangeElement.XPathSelectElement("./minute");
            return rangePeriodElement;
        }
        /// <summary>
        /// Renders a period element through its own vocabulary template, with the value from
        /// ./time/constant. A value that parses as a date is reformatted with the culture pattern;
        /// other text is used as written. A null element gives an empty string.
        /// </summary>
        private string ProcessRangePeriods(XElement rangePeriodElement)
        {
            var rangeDisplayData = string.Empty;
            var returnString = string.Empty;
            if (rangePeriodElement != null)
            {
                //RangePeriodEvent
                var displayData = GetVocabularyDisplayData(rangePeriodElement.XPathSelectElement("./vocabularylink").Attribute("uri"), rangePeriodElement.XPathSelectElement("./vocabularylink").Attribute("element"));
                var returnvalue = ProcessConstant(rangePeriodElement.XPathSelectElement("./time/constant"));
                DateTime tempvalue;
                // TryParse uses the current culture, so a stored value is reformatted only when it
                // is readable in that culture.
                if (DateTime.TryParse(returnvalue, out tempvalue))
                    returnvalue = tempvalue.ToString(_dateTimeFormat);
                rangeDisplayData = string.Format(displayData, returnvalue);
            }
            return rangeDisplayData;
        }

        /// <summary>
        /// A match condition is rendered like a findall/findfirst pattern and added at the plain
        /// integer depth.
        /// </summary>
        private void ProcessMatchExpression(XElement oXElement, int depthLevel)
        {
            var matchingexpression = ProcessPattern(oXElement);
            _conditionNodeItems.Add(new KeyValuePair<decimal, string>(depthLevel, matchingexpression));
        }
        /// <summary>
        /// Renders a single-time element, such as day, month or second, by putting its
        /// ./time/constant/datetime value into the element's vocabulary template. A missing
        /// datetime gives an empty string. Text that does not parse is shown as DateTime.MinValue
        /// in the culture format.
        /// </summary>
        private string ProcessConditionDateTime(XElement oXElement)
        {
            var displayData = string.Empty;
            if (oXElement == null) return displayData;
            var vocabularyDisplayData = GetVocabularyDisplayData(oXElement.Element("vocabularylink").Attribute("uri"), oXElement.Element("vocabularylink").Attribute("element"));
            var datetimeelement = oXElement.XPathSelectElement("./time/constant/datetime");
            var createdHours = new DateTime();
            // TryParse leaves createdHours at DateTime.MinValue on failure, which then appears as
            // the formatted minimum date.
            if (datetimeelement != null)
                DateTime.TryParse(datetimeelement.Value, out createdHours);
            if (datetimeelement != null)
                displayData = string.Format(vocabularyDisplayData, createdHours.ToString(_dateTimeFormat));
            return displayData;
        }


        /// <summary>
        /// Renders a temporal comparison such as after, before or between from time1, time2 and
        /// optionally time3, and always adds an entry at the plain depth. With fewer than two
        /// times, or a null element, the entry's text is empty.
        /// </summary>
        private void ProcessConditionDateTime(XElement oXElement, int depthLevel)
        {
            var displayData = string.Empty;
            if (oXElement != null)
            {
                var vocabularyDisplayData = GetVocabularyDisplayData(oXElement.Element("vocabularylink").Attribute("uri"), oXElement.Element("vocabularylink").Attribute("element"));
                var time1element = oXElement.XPathSelectElement("./time1/constant/datetime");
                var time2element = oXElement.XPathSelectElement("./time2/constant/datetime");
                var time3element = oXElement.XPathSelectElement("./time3/constant/datetime");
                var time1 = new DateTime();
                var time2 = new DateTime();
                var time3 = new DateTime();

                if (time1element != null)
                    DateTime.TryParse(time1element.Value, out time1);
                if (time2element != null)
                    DateTime.TryParse(time2element.Value, out time2);
                if (time3element != null)
                    DateTime.TryParse(time3element.Value, out time3);
                // The three-value form is tried first, so "between" with time1, time2 and time3
                // fills {0} to {2}, while "after" or "before" with two times fills {0} and {1}.
                if (time1element != null && time2element != null && time3element != null)
                {
                    displayData = string.Format(vocabularyDisplayData, time1.ToString(_dateTimeFormat),
                        time2.ToString(_dateTimeFormat), time3.ToString(_dateTimeFormat));
                }
                else if (time1element != null && time2element != null)
                {
                    displayData = string.Format(vocabularyDisplayData, time1.ToString(_dateTimeFormat),
                        time2.ToString(_dateTimeFormat));
                }
            }
            // The entry is added even when displayData is empty, so the tree can contain a blank
            // node.
            _conditionNodeItems.Add(new KeyValuePair<decimal, string>(depthLevel, displayData));
        }
        /// <summary>
        /// Renders an exists condition as the vocabulary template filled with the object name ({0})
        /// and the member constant ({1}), added at the plain depth. A missing vocabularylink makes
        /// the whole text empty.
        /// </summary>
        private void ProcessExists(XElement existsXElement, int depthLevel)
        {
            var displayData = string.Empty;
            var returnstring = string.Empty;
            if (existsXElement.XPathSelectElement("./vocabularylink") != null)
                displayData = GetVocabularyDisplayData(existsXElement.Element("vocabularylink").Attribute("uri"), existsXElement.Element("vocabularylink").Attribute("element"));
            var objectname = string.Empty;
            if (existsXElement.XPathSelectElement("./object") != null)
                objectname = ProcessObject(existsXElement.XPathSelectElement("./object"));

            var membername = string.Empty;
            if (existsXElement.XPathSelectElement("./member") != null)
                membername = ProcessMember(existsXElement.XPathSelectElement("./member"));
            returnstring = string.Format(displayData, objectname, membername);
            _conditionNodeItems.Add(new KeyValuePair<decimal, string>(depthLevel + Convert.ToDecimal(0), returnstring));
        }

        /// <summary>
        /// Returns the member's constant text, or an empty string when the member has only
        /// non-constant content.
        /// </summary>
        private string ProcessMember(XElement memberElement)
        {
            var constant = string.Empty;
            if (memberElement.XPathSelectElement("./constant") != null)
            {
                constant = ProcessConstant(memberElement.XPathSelectElement("./constant"));
            }
            return constant;
        }

        /// <summary>
        /// Resolves an object reference to display text. Checks run in sequence and a later match
        /// overwrites an earlier one: direct xmldocument, class and datarow references first, then
        /// a nested object's arithmetic, function, constant and references. An unmatched object
        /// yields an empty string.
        /// </summary>
        private string ProcessObject(XElement objectElement)
        {
            var returnString = string.Empty;
            string tmpDisplayData;
            // A reference whose ref is not among the recorded bindings leaves the previous value
            // in place here.
            if (objectElement.XPathSelectElement("./reference/xmldocumentref") != null && _xmlRef.TryGetValue(objectElement.XPathSelectElement("./reference/xmldocumentref").Attribute("ref").Value, out tmpDisplayData))
            {
                returnString = tmpDisplayData;
            }
            if (objectElement.XPathSelectElement("./reference/classref") != null && _classRef.TryGetValue(objectElement.XPathSelectElement("./reference/classref").Attribute("ref").Value, out tmpDisplayData))
            {
                returnString = tmpDisplayData;
            }
            if (objectElement.XPathSelectElement("./reference/datarowmember") != null && _dataRowsRef.TryGetValue(objectElement.XPathSelectElement("./reference/datarowmember").Attribute("ref").Value, out tmpDisplayData))
            {
                returnString = tmpDisplayData;
            }

            if (objectElement.XPathSelectElement("./object") != null)
            {
                // Evaluated first and then overwritten by any more specific nested form found
                // below. It is empty when the nested object holds no arithmetic.
                returnString = ProcessArithmeticElement(objectElement.XPathSelectElement("./object"));
                if (objectElement.XPathSelectElement("./object/function") != null)
                {
                    returnString = ProcessFunction(objectElement.XPathSelectElement("./object/function"));
                }
                if (objectElement.XPathSelectElement("./object/constant") != null)
                {
                    returnString = ProcessConstant(objectElement.XPathSelectElement("./object/constant"));
                }
                if (objectElement.XPathSelectElement("./object/reference/xmldocumentref") != null)
                {
                    string xmldocumentref;
                    // Unlike the direct checks above, the lookup result is assigned even on a
                    // miss, so an unknown ref yields null.
                    _xmlRef.TryGetValue(objectElement.XPathSelectElement("./object/reference/xmldocumentref").Attribute("ref").Value, out xmldocumentref);
                    returnString = xmldocumentref;
                }
                if (objectElement.XPathSelectElement("./object/reference/classref") != null)
                {
                    string classref;
                    _classRef.TryGetValue(objectElement.XPathSelectElement("./object/reference/classref").Attribute("ref").Value, out classref);
                    returnString = classref;
                }
                if (objectElement.XPathSelectElement("./object/reference/datarowmember") != null && _dataRowsRef.TryGetValue(objectElement.XPathSelectElement("./object/reference/datarowmember").Attribute("ref").Value, out tmpDisplayData))
                {

                    returnString = tmpDisplayData;
                }
            }
            return returnString;
        }

        /// <summary>
        /// Builds the text for a function call. The datarowmember, classmember and
        /// xmldocumentmember forms are checked in that order, and a later form replaces the text of
        /// an earlier one. With a vocabularylink the result is the raw vocabulary template,
        /// placeholders included; otherwise it is the binding prefix plus the member name, then any
        /// arguments and constructor text. For example, binding "Sales.Orders." with column
        /// "Amount" gives "Sales.Orders.Amount".
        /// </summary>
        private string ProcessFunction(XElement functionXElement)
        {
            var returnString = string.Empty;
            // Only the outer presence test uses XPath; inside, the vocabularylink is read with
            // Element, which finds the same direct child.
            if (functionXElement.XPathSelectElement("./datarowmember") != null)
            {
                if (functionXElement.XPathSelectElement("./vocabularylink") != null)
                {
                    returnString = GetVocabularyDisplayData(functionXElement.Element("vocabularylink").Attribute("uri"), functionXElement.Element("vocabularylink").Attribute("element"));
                }
                else
                {
                    string tmpDisplayData;
                    // The datarowref attribute is required here; the binding map supplies the
                    // "dataset.table." prefix.
                    if (_dataRowsRef.TryGetValue(functionXElement.XPathSelectElement("./datarowmember").Attribute("datarowref").Value, out tmpDisplayData))
                    {
                        returnString = tmpDisplayData;
                    }
                    if (functionXElement.XPathSelectElement("./datarowmember").Attribute("column") != null)
                    {
                        returnString += functionXElement.XPathSelectElement("./datarowmember").Attribute("column").Value;
                    }
                    // Arguments on a datarowmember are rendered by ProcessArguments in the " = a ,
                    // b" form, because the parent is not a classmember.
                    if (functionXElement.XPathSelectElement("./datarowmember/argument") != null)
                        returnString += ProcessArguments(functionXElement.XPathSelectElement("./datarowmember"));
                    if (functionXElement.XPathSelectElement("./datarowmember/createobject") != null)
                    {
                        returnString += ProcessConstructor(functionXElement.XPathSelectElement("./datarowmember/createobject"));
                    }
                }
            }
            // For class members, ProcessArguments wraps the arguments in parentheses, giving for
            // example "Order.Recalculate( 1 , x )".
            if (functionXElement.XPathSelectElement("./classmember/classref") != null)
            {
                if (functionXElement.XPathSelectElement("./vocabularylink") != null)
                {
                    returnString = GetVocabularyDisplayData(functionXElement.Element("vocabularylink").Attribute("uri"), functionXElement.Element("vocabularylink").Attribute("element"));
                }
                else
                {
                    string tmpDisplayData;
                    if (_classRef.TryGetValue(functionXElement.XPathSelectElement("./classmember/classref").Attribute("ref").Value, out tmpDisplayData))
                    {
                        returnString = tmpDisplayData;
                    }
                    if (functionXElement.XPathSelectElement("./classmember").Attribute("member") != null)
                    {
                        returnString += functionXElement.XPathSelectElement("./classmember").Attribute("member").Value;
                    }
                    if (functionXElement.XPathSelectElement("./classmember/argument") != null)
                        returnString += ProcessArguments(functionXElement.XPathSelectElement("./classmember"));
                    if (functionXElement.XPathSelectElement("./classmember/createobject") != null)
                    {
                        returnString += ProcessConstructor(functionXElement.XPathSelectElement("./classmember/createobject"));
                    }
                }
            }
            // An xmldocument member uses its fieldalias text as the member name after the
            // "doctype:" prefix.
            if (functionXElement.XPathSelectElement("./xmldocumentmember") != null)
            {
                if (functionXElement.XPathSelectElement("./vocabularylink") != null)
                {
                    returnString = GetVocabularyDisplayData(functionXElement.Element("vocabularylink").Attribute("uri"), functionXElement.Element("vocabularylink").Attribute("element"));
                }
                else
                {
                    string tmpDisplayData;
                    if (_xmlRef.TryGetValue(functionXElement.XPathSelectElement("./xmldocumentmember").Attribute("xmldocumentref").Value, out tmpDisplayData))
                    {
                        returnString = tmpDisplayData;
                    }
                    if (functionXElement.XPathSelectElement("./xmldocumentmember/fieldalias") != null)
                    {
                        returnString += (string)functionXElement.XPathSelectElement("./xmldocumentmember/fieldalias");
                    }
                    if (functionXElement.XPathSelectElement("./xmldocumentmember/argument") != null)
                        returnString += ProcessArguments(functionXElement.XPathSelectElement("./xmldocumentmember"));
                    if (functionXElement.XPathSelectElement("./xmldocumentmember/createobject") != null)
                    {
                        returnString += ProcessConstructor(functionXElement.XPathSelectElement("./xmldocumentmember/createobject"));
                    }
                }
            }
            return returnString;
        }
        /// <summary>
        /// Renders a createobject element as its vocabulary template with {0} filled by the class
        /// ref and its parenthesised arguments. The element needs both a vocabularylink child and a
        /// classref attribute.
        /// </summary>
        public string ProcessConstructor(XElement argumentElement)
        {
            string constructer = string.Empty;
            string createobject = string.Empty;
            List<string> argumentvalues = new List<string>();
            var vocabularylink = argumentElement.XPathSelectElement("./vocabularylink");
            var returnstring = string.Empty;
            // Used verbatim as the constructed type's name in the text.
            createobject = argumentElement.Attribute("classref").Value;
            string displayData = GetVocabularyDisplayData(vocabularylink.Attribute("uri"), vocabularylink.Attribute("element"));

            //Ctors get CreateObject tag.
            constructer = constructer + createobject + ProcessArguments(argumentElement);

            // ProcessArguments sees the element name "createobject" and returns the "( a , b )"
            // form, so {0} receives, for example, "MyClass( 1 , 2 )".
            returnstring = string.Format(displayData, constructer);
            return returnstring;
        }
        /// <summary>
        /// Collects the display values of the direct argument children. Each argument can add a
        /// function, a constant and a constructor value, in that order. A createobject or
        /// classmember parent gets "( v1 , v2 )" appended; any other parent gets " = v1 , v2". No
        /// arguments give "(  )" or " = " respectively.
        /// </summary>
        public string ProcessArguments(XElement argumentElement)
        {
            string arguementString = string.Empty;
            List<string> argumentvalues = new List<string>();

            // Only direct children named "argument" are read; nested arguments are reached through
            // the recursive calls below.
            foreach (var argument in argumentElement.XPathSelectElements("./argument"))
            {
                var fncElements = argument.XPathSelectElement("./function");
                if (fncElements != null)
                {
                    argumentvalues.Add(ProcessFunction(argument.Element("function")));
                }
                var vocabularylink = argument.XPathSelectElement("./vocabularylink");
                // An argument that carries a vocabularylink replaces the whole prefix with its
                // classref attribute and its own nested arguments, so only the last such
                // argument's prefix survives.
                if (vocabularylink != null)
                {
                    var returnstring = string.Empty;
                    var createobject = argument.XPathSelectElement(".").Attribute("classref").Value;
                    var displayData = GetVocabularyDisplayData(vocabularylink.Attribute("uri"), vocabularylink.Attribute("element"));
                    arguementString = createobject + (argument.XPathSelectElements("./argument").Count() > 0 ? (ProcessArguments(argument.XPathSelectElement("."))) : "");
                }
                var constantElements = argument.XPathSelectElement("./constant");
                if (constantElements != null)
                {
                    argumentvalues.Add(ProcessConstant(argument.Element("constant")));
                }
                var createobjectElements = argument.XPathSelectElement("./createobject");
                if (createobjectElements != null)
                {
                    argumentvalues.Add(ProcessConstructor(argument.Element("createobject")));
                }

            }
            // XName compares equal to a plain string here because the names carry no namespace
            // after the declaration was stripped.
            if (argumentElement.Name == "createobject" || argumentElement.Name == "classmember")
            {
                arguementString += string.Format("( {0} )", string.Join(" , ", argumentvalues));
            }
            else
            {
                // Prefixes the values with " = " so that a datarow or xml member reads as an
                // assignment, such as "DS.T.Amount = 5".
                arguementString = arguementString + " = " + string.Join(" , ", argumentvalues);
            }
            return arguementString;
        }


        /// <summary>
        /// Fills the three binding maps from every bindings element under brl/ruleset. Repeated
        /// calls start from empty maps because each map is cleared first. A ref that appears twice
        /// throws, since Dictionary.Add rejects duplicate keys, and a missing required attribute
        /// throws on .Value.
        /// </summary>
        private void PopulateBindingsInfo(string xmlContent)
        {
            _dataRowsRef.Clear();
            _xmlRef.Clear();
            _classRef.Clear();

            // Descendants is used at every step, so bindings from all rulesets in the document go
            // into the same maps.
            var var = XDocument.Parse(xmlContent).Descendants("brl").Descendants("ruleset").Descendants("bindings").Elements();
            var bindingInfos = var;

            foreach (var item in bindingInfos)
            {
                switch (item.Name.ToString())
                {
                    case "datarow":
                        // The trailing dot lets callers append a column name directly, giving
                        // "dataset.table.column".
                        _dataRowsRef.Add(item.Attribute("ref").Value, string.Format("{0}.{1}.", item.Attribute("dataset").Value, item.Attribute("table").Value));
                        break;
                    case "xmldocument":
                        var sourceval = string.Empty;
                        // With a selector alias the value becomes "doctype:alias/", for example
                        // "Order:Lines/", ready for a field alias to be appended.
                        if (string.IsNullOrEmpty((string)item.Element("selectoralias")))
                            sourceval = item.Attribute("doctype").Value;
                        else
                            sourceval = string.Format("{0}:{1}/", item.Attribute("doctype").Value, (string)item.Element("selectoralias"));

                        _xmlRef.Add(item.Attribute("ref").Value, sourceval);
                        break;
                    case "class":
                        // The trailing dot lets a member name be appended directly, giving
                        // "Class.Member".
                        _classRef.Add(item.Attribute("ref").Value, string.Format("{0}.", item.Attribute("class").Value));
                        break;
                }
            }
        }

        /// <summary>
        /// Renders one side of a compare. Every supported child kind is tested in turn, and the
        /// last match overwrites earlier ones, so createobject wins over executor, executor over
        /// findfirst, and so on. A side with none of these children gives an empty string.
        /// </summary>
        private string ProcessLhsRhsData(XElement lhsRhsElement)
        {
            var returnString = string.Empty;
            if (lhsRhsElement.Element("arithmetic") != null)
                returnString = ProcessArithmeticElement(lhsRhsElement);
            if (lhsRhsElement.Element("second") != null)
                returnString = ProcessConditionDateTime(lhsRhsElement.Element("second"));
            if (lhsRhsElement.Element("minute") != null)
                returnString = ProcessConditionDateTime(lhsRhsElement.Element("minute"));
            if (lhsRhsElement.Element("dayofweek") != null)
                returnString = ProcessConditionDateTime(lhsRhsElement.Element("dayofweek"));
            if (lhsRhsElement.Element("day") != null)
                returnString = ProcessConditionDateTime(lhsRhsElement.Element("day"));
            if (lhsRhsElement.Element("month") != null)
                returnString = ProcessConditionDateTime(lhsRhsElement.Element("month"));
            if (lhsRhsElement.Element("year") != null)
                returnString = ProcessConditionDateTime(lhsRhsElement.Element("year"));
            if (lhsRhsElement.Element("function") != null)
                returnString = ProcessFunction(lhsRhsElement.Element("function"));
            if (lhsRhsElement.Element("constant") != null)
                returnString = ProcessConstant(lhsRhsElement.Element("constant"));
            if (lhsRhsElement.Element("findall") != null)
                returnString = ProcessPattern(lhsRhsElement.Element("findall"));
            if (lhsRhsElement.Element("findfirst") != null)
                returnString = ProcessPattern(lhsRhsElement.Element("findfirst"));
            if (lhsRhsElement.Element("executor") != null)
                returnString = ProcessExecutor(lhsRhsElement.Element("executor"));
            if (lhsRhsElement.Element("createobject") != null)
                returnString = ProcessConstructor(lhsRhsElement.Element("createobject"));

            return returnString;
        }

        /// <summary>
        /// Renders a findall, findfirst or match element by filling its vocabulary template with
        /// the pattern constant ({0}) and the input ({1}). The input comes from a constant, or
        /// failing that a function. The element needs an input child.
        /// </summary>
        private string ProcessPattern(XElement objElement)
        {
            var displayData = string.Empty;
            var pattern = string.Empty;
            var input = string.Empty;
            var returnString = string.Empty;
            var vocabularyDisplayData = string.Empty;
            if (objElement != null)
                vocabularyDisplayData = GetVocabularyDisplayData(objElement.Element("vocabularylink").Attribute("uri"), objElement.Element("vocabularylink").Attribute("element"));
            var patternElement = objElement.XPathSelectElement("./pattern/constant");
            var inputElement = objElement.XPathSelectElement("./input");
            if (patternElement != null)
                pattern = ProcessConstant(patternElement);

            // A constant input takes precedence; a function input is read only when no constant is
            // present.
            if (inputElement.Element("constant") != null)
            {
                input = ProcessConstant(inputElement.Element("constant"));
            }
            else if (inputElement.Element("function") != null)
            {
                input = ProcessFunction(inputElement.Element("function"));
            }
            // Without a pattern constant, {0} is filled with an empty string.
            return string.Format(vocabularyDisplayData, pattern, input);
        }

        /// <summary>
        /// Renders an executor element as its vocabulary template with {0} filled by an empty
        /// string, so only the template's fixed wording shows. Without a vocabularylink the result
        /// is empty.
        /// </summary>
        private string ProcessExecutor(XElement objElement)
        {
            var displayData = string.Empty;
            var idata = string.Empty;
            var returnString = string.Empty;
            var vocabularyDisplayData = string.Empty;
            if (objElement.XPathSelectElement("./vocabularylink") != null)
                vocabularyDisplayData = GetVocabularyDisplayData(objElement.Element("vocabularylink").Attribute("uri"), objElement.Element("vocabularylink").Attribute("element"));
            return string.Format(vocabularyDisplayData, idata);
        }

        /// <summary>
        /// Evaluates nested arithmetic bottom-up into one string. All arithmetic descendants are
        /// pushed onto a stack and then read in reverse document order. Each result is pushed with
        /// the name of its parent element, and before an outer node is rendered its matching
        /// "./{parent}/arithmetic" child is replaced by a string constant holding that result. For
        /// example, lhs (2 * 3) under an add with rhs 4 first gives "( 2 * 3 )", then "( ( 2 * 3 )
        /// + 4 )", which is returned.
        /// </summary>
        private string ProcessArithmeticElement(XElement lhsRhsElement)
        {
            var nodes = new Stack<KeyValuePair<string, XElement>>();
            // Descendants excludes the element passed in, so callers pass the container (lhs, rhs,
            // argument or object) and not the arithmetic element itself.
            foreach (var element in lhsRhsElement.Descendants("arithmetic").Where(element => element.Name == "arithmetic" && element.Parent != null))
            {
                nodes.Push(new KeyValuePair<string, XElement>(element.Parent.Name.ToString(), element));
            }

            var returnString = string.Empty;
            var resultValueStack = new Stack<KeyValuePair<string, string>>();

            // Enumerating a Stack yields the most recently pushed item first, which is the last
            // arithmetic in document order and therefore an innermost one.
            foreach (var keyValue in nodes)
            {
                var item = keyValue.Value;
                if (resultValueStack.Any())
                {
                    foreach (var result in resultValueStack)
                    {
                        var nodename = result.Key;
                        // Only a child under an element with the same name as the one recorded for
                        // the result is replaced, so an lhs result goes into an lhs slot and an
                        // rhs result into an rhs slot.
                        var arithEle = item.XPathSelectElement(string.Format("./{0}/arithmetic", nodename));
                        if (arithEle != null)
                        {
                            // ReplaceWith changes the caller's XML tree in place, so the
                            // arithmetic under this element is replaced by constants after the
                            // call.
                            arithEle.ReplaceWith(new XElement("constant",
                                new XElement("string", result.Value)));
                        }
                    }
                }
                // Because nodes run inner to outer, the value kept after the loop belongs to the
                // outermost arithmetic, the first in document order.
                returnString = ProcessArithmetic(item);
                resultValueStack.Push(new KeyValuePair<string, string>(keyValue.Key, returnString));
            }
            return returnString;
        }

        /// <summary>
        /// Renders one arithmetic node as "( lhs op rhs )". Each side is taken from a function,
        /// constant, second or month child, and a later kind overwrites an earlier one. The node
        /// must have both lhs and rhs children; a null node gives an empty string.
        /// </summary>
        private string ProcessArithmetic(XElement xElement)
        {
            string displayData = string.Empty;
            string lhsVal = string.Empty;
            string rhsVal = string.Empty;

            if (xElement != null)
            {
                // The first attribute is taken as the operator, for example "multiply" becomes
                // "*".
                var value = OperatorSymbol(xElement.FirstAttribute.Value);

                var lhsFunction = xElement.XPathSelectElement("./lhs/function");
                if (lhsFunction != null)
                {
                    lhsVal = ProcessFunction(xElement.XPathSelectElement("./lhs/function"));
                }
                var rhsFunction = xElement.XPathSelectElement("./rhs/function");
                if (rhsFunction != null)
                {
                    rhsVal = ProcessFunction(xElement.XPathSelectElement("./rhs/function"));
                }
                // Constants checked after functions take over, which is how nested results
                // inserted as string constants by ProcessArithmeticElement take effect.
                if (xElement.Element("lhs").Element("constant") != null)
                {
                    lhsVal = ProcessConstant(xElement.Element("lhs").Element("constant"));
                }
                if (xElement.Element("rhs").Element("constant") != null)
                {
                    rhsVal = ProcessConstant(xElement.Element("rhs").Element("constant"));
                }
                if (xElement.Element("lhs").Element("second") != null)
                {
                    lhsVal = ProcessConditionDateTime(xElement.Element("lhs").Element("second"));
                }
                if (xElement.Element("rhs").Element("second") != null)
                {
                    rhsVal = ProcessConditionDateTime(xElement.Element("rhs").Element("second"));
                }
                if (xElement.Element("lhs").Element("month") != null)
                {
                    lhsVal = ProcessConditionDateTime(xElement.Element("lhs").Element("month"));
                }
                if (xElement.Element("rhs").Element("month") != null)
                {
                    rhsVal = ProcessConditionDateTime(xElement.Element("rhs").Element("month"));
                }
                // A side with none of the handled children is shown as empty, for example "(  + 4
                // )".
                displayData = string.Format("( {0} {1} {2} )", lhsVal, value, rhsVal);
            }
            return displayData;
        }

        /// <summary>
        /// Returns the text of a constant's typed child. Types are tried in a fixed order and the
        /// first non-empty value wins. An empty string child or a null child is shown as an
        /// entity-escaped marker, as is the literal text "null". A null element gives an empty
        /// string.
        /// </summary>
        private string ProcessConstant(XElement xElement)
        {
            var displayData = string.Empty;
            if (xElement == null) return displayData;
            // GetElementValue returns an empty string for an absent child, so each IsNullOrEmpty
            // test moves on to the next type.
            displayData = GetElementValue(xElement, "byte");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "boolean");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "char");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "datetime");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "decimal");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "double");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "float");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "int");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "long");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "object");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "sbyte");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "string");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "short");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "uint");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "ulong");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "ushort");
            if (string.IsNullOrEmpty(displayData))
                displayData = GetElementValue(xElement, "null");
            // Reached only when every typed child is absent or empty. When both a string and a
            // null child exist, the null marker is assigned last and wins.
            if (string.IsNullOrEmpty(displayData))
            {
                if (xElement.XPathSelectElement("./string") != null)
                {
                    displayData = "&lt;empty string&gt;";
                }
                if (xElement.XPathSelectElement("./null") != null)
                {
                    displayData = "&lt;null&gt;";
                }
            }
            // A constant whose text is exactly "null", in any typed child, is shown with the same
            // null marker.
            if (displayData == "null")
            {
                displayData = "&lt;null&gt;";
            }
            return displayData;
        }

        /// <summary>
        /// Maps arithmetic and compare operator names to display text. Unlisted names are prefixed
        /// with "is ", so, for example, "less" becomes "is less".
        /// </summary>
        public string OperatorSymbol(string value)
        {
            switch (value)
            {
                case "add": return "+";
                case "subtract": return "-";
                case "multiply": return "*";
                case "divide": return "/";
                case "power": return "^";
                case "remainder": return "%";
                case "equal": return "is equal to";
                case "not equal": return "is not equal to";
                // Lets compare names that read naturally after "is" need no explicit entry.
                default: return "is " + value;
            }

        }

        /// <summary>
        /// Uppercases only and, or and not. GenerateConditionTreeData compares against exactly
        /// "AND", "OR" and "NOT" to tell operator entries apart from condition text.
        /// </summary>
        private string CapitalizeOperator(string value)
        {
            switch (value)
            {
                case "and": return value.ToUpper();
                case "or": return value.ToUpper();
                case "not": return value.ToUpper();
                default: return value;
            }

        }

        /// <summary>
        /// Folds the flat (level, text) list into a tree. The first entry becomes the root. An
        /// entry exactly 1.00 deeper than the current level becomes a child of the current node and
        /// then the new current node. An entry at the current level, or at that level plus .01, is
        /// added to the current node unless it is an operator. Any other key, such as a return to a
        /// shallower level, adds nothing at this point.
        /// </summary>
        private static BRETreeItem GenerateConditionTreeData(IEnumerable<KeyValuePair<decimal, string>> nodeitems)
        {
            // The decimal constructor takes (lo, mid, hi, isNegative, scale), so this is 0.00; the
            // (100, ..., 2) and (1, ..., 2) forms below are 1.00 and 0.01.
            var prevlevelValue = new decimal(0, 0, 0, false, 2);
            BRETreeItem rootNode = null;
            BRETreeItem prevNode = null;
            var conditionNodeItems = nodeitems as IList<KeyValuePair<decimal, string>> ?? nodeitems.ToList();
            foreach (var rulesItems in conditionNodeItems)
            {
                // When the first entry is an operator, for example "AND" at 2, it becomes the root
                // text; a rule whose only condition is a compare gets that compare as the root.
                if (rootNode == null)
                {
                    rootNode = new BRETreeItem { text = rulesItems.Value, item = new BRETreeItems() };
                    prevNode = rootNode;
                    prevlevelValue = rulesItems.Key;
                }
                else if (rulesItems.Key == prevlevelValue + new decimal(100, 0, 0, false, 2))
                {
                    // Example: list AND 2, A 2.01, OR 3, B 3.01, C 3.01, D 2.01. OR is 2 + 1.00,
                    // so it becomes a child of AND; the scan below also attaches D to AND. B and C
                    // then go under OR, and D is not attached a second time because 2.01 no longer
                    // matches the current level 3.
                    var newnode = new BRETreeItem { text = rulesItems.Value };
                    if (prevNode.item == null)
                        prevNode.item = new BRETreeItems();
                    prevNode.item.Add(newnode);
                    var prev1 = prevlevelValue;
                    // Attaches later siblings at the old level, such as a compare that follows a
                    // nested group, to the old node before the current node moves down. They would
                    // otherwise be skipped once the level has changed.
                    foreach (var keyValue in conditionNodeItems.Where(keyValue => keyValue.Key.Equals(prev1) || keyValue.Key.Equals(prev1 + new decimal(1, 0, 0, false, 2))))
                    {
                        // IndexOf compares key and text, so when two entries have identical key
                        // and text, both resolve to the position of the first one.
                        if (conditionNodeItems.IndexOf(keyValue) > conditionNodeItems.IndexOf(rulesItems))
                        {
                            if (keyValue.Value != "NOT" && keyValue.Value != "OR" &&
                                keyValue.Value != "AND")
                            {
                                var subnode = new BRETreeItem { text = keyValue.Value };
                                if (prevNode.item == null)
                                    prevNode.item = new BRETreeItems();
                                prevNode.item.Add(subnode);
                            }
                        }
                    }
                    // The level only moves deeper here; no branch moves prevNode back up to a
                    // parent.
                    prevNode = newnode;
                    prevlevelValue = rulesItems.Key;

                }
                else if (rulesItems.Key == prevlevelValue || rulesItems.Key == prevlevelValue + new decimal(1, 0, 0, false, 2))
                {
                    // Operator entries at the same level are not shown as leaves; only an operator
                    // one level deeper creates a node.
                    if (rulesItems.Value != "NOT" && rulesItems.Value != "OR" && rulesItems.Value != "AND")
                    {
                        var newnode = new BRETreeItem { text = rulesItems.Value };
                        if (prevNode.item == null)
                            prevNode.item = new BRETreeItems();
                        prevNode.item.Add(newnode);
                    }
                }
            }
            return rootNode;
        }

        #region Helper Methods

        /// <summary>
        /// Looks up the first format string of the definition named by a vocabularylink's uri and
        /// element attributes. If either attribute is null, the key stays empty and the result is
        /// an empty string.
        /// </summary>
        private string GetVocabularyDisplayData(XAttribute vocId, XAttribute definitionId)
        {
            var returnString = string.Empty;
            var key = string.Empty;
            if (vocId != null && definitionId != null)
            {
                // The "vocabularyId;definitionId" shape must match the keys written in
                // BuildVocabularyCache.
                key = string.Format("{0};{1}", vocId.Value, definitionId.Value);
            }

            if (!string.IsNullOrWhiteSpace(key))
            {
                returnString = GetDisplayData(GetVocabularyDefinition(key));
            }
            return returnString;

        }
        /// <summary>
        /// Loads every vocabulary from the SQL rule store and indexes each definition under
        /// "vocabularyId;definitionId". A definition key seen twice makes Dictionary.Add throw, so
        /// the whole constructor fails.
        /// </summary>
        private void BuildVocabularyCache(string rulesDbSqlInstance, string rulesDbName)
        {
            // The instance and database names are passed straight to the rule engine's deployment
            // driver, which supplies the store.
            var driver = new RuleSetDeploymentDriver(rulesDbSqlInstance, rulesDbName);
            var store = (SqlRuleStore)driver.GetRuleStore();
            VocabularyInfoCollection vocInfoCollection = store.GetVocabularies(RuleStore.Filter.All);

            List<Vocabulary> vocabularies = new List<Vocabulary>();
            foreach (Vocabulary v in from VocabularyInfo vocInfo in vocInfoCollection select store.GetVocabulary(vocInfo))
            {
                vocabularies.Add(v);
                foreach (VocabularyDefinition vD in v.Definitions)
                {
                    // Each vocabulary is fetched separately with GetVocabulary, so the number of
                    // store calls grows with the number of vocabularies.
                    _vocabularyDefinitions.Add(string.Format("{0};{1}", v.Id, vD.Id), vD);
                }
            }
        }

        /// <summary>
        /// Returns null when the key is unknown; TryGetValue sets the out value to null on a miss.
        /// </summary>
        private VocabularyDefinition GetVocabularyDefinition(string key)
        {
            VocabularyDefinition tmp;
            _vocabularyDefinitions.TryGetValue(key, out tmp);
            return tmp;
        }

        /// <summary>
        /// Returns the Format of the first format string only, or an empty string when the
        /// definition has none. That text, with its {0}, {1} placeholders, is the template the
        /// Process* methods fill.
        /// </summary>
        private string GetDisplayData(VocabularyDefinition vd)
        {

            var returnStr = string.Empty;
            foreach (FormatString fs in vd.FormatStrings)
            {
                // The loop breaks after its first pass, so later format strings, for example for
                // other cultures, are never used.
                returnStr = fs.Format;
                break;
            }
            return returnStr;
        }
        #endregion
    }
}
