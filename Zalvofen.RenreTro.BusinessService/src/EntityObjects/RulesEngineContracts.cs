/*
 * Defines the data contracts for the rules-engine service: response wrappers for policy,
 * vocabulary, assembly, fact and tracking operations, two request types, and the entity types for
 * policies, versions, tracking flags and assemblies. Each response derives from BaseResponse and
 * adds at most one payload member. Empty-bodied responses carry only the base members, and
 * empty-bodied list classes exist only to name a collection and its items. Bool and int members
 * marked with a bare DataMember are always written. Members marked EmitDefaultValue = false
 * disappear from the XML when null.
 */
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// canConvert is always written, so a negative answer arrives as an explicit false instead of a
    /// missing element.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "CanConvertResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class CanConvertResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool canConvert { get; set; }
    }

    /// <summary>
    /// Returns a type description as a string. It is omitted when null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "CheckTypeResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class CheckTypeResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string type { get; set; }
    }

    /// <summary>
    /// Deploy, undeploy, publish, remove and save responses add no members. Their XML holds only
    /// what BaseResponse serializes, so any outcome detail must travel in those base members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "DeployPolicyResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class DeployPolicyResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "UndeployPolicyResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class UndeployPolicyResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "PublishPolicyResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class PublishPolicyResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "RemovePolicyResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class RemovePolicyResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "SavePolicyResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class SavePolicyResponse : BaseResponse
    {
    }

    /// <summary>
    /// Returns full BREPolicy objects, including rules, tracking flags and deployment history. This
    /// differs from GetPolicesResponse, which returns names only.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAllPoliciesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class GetAllPoliciesResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BREPolicyList policies { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAllVocabulariesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class GetAllVocabulariesResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BREVocabularyList vocabularies { get; set; }
    }

    /// <summary>
    /// The payload element is named data and holds AssemblyObject items written as assemblyObject.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAssemblyListResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class GetAssemblyListResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AssemblyList data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAssemblyTypesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class GetAssemblyTypesResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public dotNetTypesList types { get; set; }
    }

    /// <summary>
    /// The name is spelled GetPolicesEngineResponse, and the contract Name matches it, so the
    /// misspelling is part of the wire contract. The payload is a plain list of name strings.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetPolicesEngineResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class GetPolicesEngineResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BREPolicyEngineNameList policies { get; set; }
    }

    /// <summary>
    /// Like the engine variant, this returns only name strings, but under its own list contract,
    /// BREPolicyNameList.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetPolicesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class GetPolicesResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BREPolicyNameList policies { get; set; }
    }

    /// <summary>
    /// The rule is returned as one opaque string under ruleData. The contract does not define its
    /// structure.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetPolicyRuleResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class GetPolicyRuleResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string ruleData { get; set; }
    }

    /// <summary>
    /// Each version is written as a version element holding a BREVersion.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetPolicyVersionsResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class GetPolicyVersionsResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BREPolicyVersionsList versions { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRequiredFactListResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class GetRequiredFactListResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public RequiredFactList data { get; set; }
    }

    /// <summary>
    /// Returns audit rows as a RulesAuditCollection, with items written as rulesAudit.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRulesAuditDataResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class GetRulesAuditDataResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public RulesAuditCollection rulesAuditCollection { get; set; }
    }

    /// <summary>
    /// isCompatible is always written, so false is sent explicitly.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "IsCompatibleResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class IsCompatibleResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isCompatible { get; set; }
    }

    /// <summary>
    /// isValid is always written, including when it is false.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "IsValidDataConnectionResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class IsValidDataConnectionResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isValid { get; set; }
    }

    /// <summary>
    /// The result is an EncodedValue object, not a bool. It is omitted when null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "IsValidValueResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class IsValidValueResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EncodedValue result { get; set; }
    }

    /// <summary>
    /// Describes one policy test run. It names the environment, the policy and its version, and
    /// supplies three optional fact lists. It does not derive from BaseRequest. major and minor are
    /// strings here even though BREPolicy holds its revisions as ints, so callers must format the
    /// numbers themselves.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "TestPolicyRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class TestPolicyRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string env { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string policyname { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string major { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string minor { get; set; }

        /// <summary>
        /// A plain generic List without a CollectionDataContract, so each item is written under the
        /// data contract name of XmlFacts, not under a chosen item name. The same applies to
        /// dbfacts and netfacts.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public System.Collections.Generic.List<XmlFacts> xmlfacts { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public System.Collections.Generic.List<DbFacts> dbfacts { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public System.Collections.Generic.List<NetFacts> netfacts { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "TestPolicyResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class TestPolicyResponse : BaseResponse
    {
        /// <summary>
        /// Holds the engine's trace output as one string. With downloadLink it is omitted when
        /// null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string trace { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string downloadLink { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRulePoliciesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public partial class GetRulePoliciesResponse : BaseResponse
    {
    }

    /// <summary>
    /// Returns the same RulesTrackingList type that SetRulesTrackingRequest accepts. A caller can
    /// read the list, change entries and send it back unchanged in shape.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRulesTrackingListResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class GetRulesTrackingListResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public RulesTrackingList rulesTrackingList { get; set; }
    }

    /// <summary>
    /// The only type in this file derived from BaseRequest, so the base members are serialized
    /// before rulesTrackingList.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "SetRulesTrackingRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class SetRulesTrackingRequest : BaseRequest
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public RulesTrackingList rulesTrackingList { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "SetRulesTrackingResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesEngine/1.0")]
    public class SetRulesTrackingResponse : BaseResponse
    {
    }

    /// <summary>
    /// A full policy record. Text members are dropped when null, while majorRevision, minorRevision
    /// and published are always written. A policy with revision 0.0 therefore still shows both
    /// numbers.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BREPolicy", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0")]
    public class BREPolicy : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string name { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string descriptiveName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string description { get; set; }

        /// <summary>
        /// Always written. Together with minorRevision it forms the version pair, for example 1 and
        /// 2 for version 1.2.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int majorRevision { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int minorRevision { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string modifiedBy { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string modifiedTime { get; set; }

        /// <summary>
        /// A bare DataMember, so the status is written even when it holds its type's default value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BREPolicyStatus published { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BRERuleList rules { get; set; }

        /// <summary>
        /// Tracking flags for the policy. The whole element is skipped when null, but when present
        /// all four flags appear.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BREPolicyTracking tracking { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BREDeploymentHistoryCollection deploymentHistory { get; set; }

        /// <summary>
        /// Carries the text of a parsing error as a string. It stays absent when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string parsingException { get; set; }
    }

    /// <summary>
    /// Four independent tracking switches. Each bool is always written, so a reader can tell that a
    /// flag was switched off rather than left out.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BREPolicyTracking", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0")]
    public class BREPolicyTracking : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool factActivity { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool conditionEvaluation { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ruleFirings { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool agendaUpdates { get; set; }
    }

    /// <summary>
    /// Items are written as bREPolicy, which keeps the lower-case first letter shown in the
    /// ItemName.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BREPolicyList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0", ItemName = "bREPolicy")]
    public class BREPolicyList : System.Collections.Generic.List<BREPolicy>
    {
    }

    /// <summary>
    /// It has the same shape as BREPolicyEngineNameList, since both write strings as name items,
    /// but the two contract names differ. The two cannot stand in for each other on the wire.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BREPolicyNameList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0", ItemName = "name")]
    public class BREPolicyNameList : System.Collections.Generic.List<string>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BREPolicyEngineNameList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0", ItemName = "name")]
    public class BREPolicyEngineNameList : System.Collections.Generic.List<string>
    {
    }

    /// <summary>
    /// Items are written as version elements containing BREVersion data, not as bREVersion.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BREPolicyVersionsList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0", ItemName = "version")]
    public class BREPolicyVersionsList : System.Collections.Generic.List<BREVersion>
    {
    }

    /// <summary>
    /// One version of a policy with its status, tracking flags and deployment history. The two
    /// version numbers are always written.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BREVersion", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0")]
    public class BREVersion : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string name { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int versionMajor { get; set; }

        /// <summary>
        /// The property is named versioMinor, and since no DataMember Name is set, that exact
        /// spelling is the XML element name. Renaming it would change the element callers read.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int versioMinor { get; set; }

        /// <summary>
        /// The status is a free string here, while BREPolicy uses the BREPolicyStatus type for its
        /// published member.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string status { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BREPolicyTracking tracking { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BREDeploymentHistoryCollection deploymentHistory { get; set; }
    }

    /// <summary>
    /// Each rule in a policy is written as a bRERule element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BRERuleList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0", ItemName = "bRERule")]
    public class BRERuleList : System.Collections.Generic.List<BRERule>
    {
    }

    /// <summary>
    /// Items are written as bREVocabulary. This is the payload type of GetAllVocabulariesResponse.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BREVocabularyList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0", ItemName = "bREVocabulary")]
    public class BREVocabularyList : System.Collections.Generic.List<BREVocabulary>
    {
    }

    /// <summary>
    /// Items are written as bREVocabularyDefinition, each with just a name and a description.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BREVocabularyDefinitionList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0", ItemName = "bREVocabularyDefinition")]
    public class BREVocabularyDefinitionList : System.Collections.Generic.List<BREVocabularyDefinition>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "BREVocabularyDefinition", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0")]
    public class BREVocabularyDefinition : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string name { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string description { get; set; }
    }

    /// <summary>
    /// Each audit-history entry is written as a bREPolicyAuditHistory element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BREPolicyAuditHistoryCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0", ItemName = "bREPolicyAuditHistory")]
    public class BREPolicyAuditHistoryCollection : System.Collections.Generic.List<BREPolicyAuditHistory>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "RulesAuditCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0", ItemName = "rulesAudit")]
    public class RulesAuditCollection : System.Collections.Generic.List<RulesAudit>
    {
    }

    /// <summary>
    /// Each entry is written as a ruleTracking element. The list travels both ways through the get
    /// and set tracking contracts.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "RulesTrackingList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0", ItemName = "ruleTracking")]
    public class RulesTrackingList : System.Collections.Generic.List<RuleTracking>
    {
    }

    /// <summary>
    /// Each assembly is written as an assemblyObject wrapping a single name.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "AssemblyList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0", ItemName = "assemblyObject")]
    public class AssemblyList : System.Collections.Generic.List<AssemblyObject>
    {
    }

    /// <summary>
    /// Holds only an assembly name, which is omitted when null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "AssemblyObject", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0")]
    public class AssemblyObject : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string assemblyName { get; set; }
    }

    /// <summary>
    /// Like AssemblyObject it carries one name string, but under its own contract name and with the
    /// element called name rather than assemblyName.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BtsAssembly", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0")]
    public class BtsAssembly : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string name { get; set; }
    }
}
