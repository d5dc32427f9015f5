// Data contract members that only Main.BizTalkApplicationBusinessService and Main.SearchArtifactBusinessService fill:
// the response fields of the application, status change, search and statistics operations, and the two collections
// they return.

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// Attaches a single payload property to each response class through partial declarations, and
    /// defines two list types those responses carry. Every payload is a DataMember with
    /// EmitDefaultValue false, so a property left null produces no element at all, and callers must
    /// read a missing element as no result. These members join whichever partial part carries the
    /// DataContract attribute, so they are written in that part's namespace. DataContractSerializer
    /// places them after base class members, in alphabetical order. PipelineComponentStages adds
    /// nothing to List&lt;T&gt;; its attribute only names each element pipelineComponentStage.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "pipelineComponentStage")]
    public class PipelineComponentStages : List<PipelineComponentStage>
    {
    }

    /// <summary>
    /// Holds the resources returned in GetBizTalkApplicationResourcesResponse.resources. Each one
    /// is written as a biztalkApplicationResource element in the entity namespace, while the
    /// response around it uses the service namespace. XML names are case sensitive, and this item
    /// name is spelled differently from the bizTalkApplication items of
    /// BizTalkApplicationCollection, so client schemas must copy it exactly. An empty list is not a
    /// default value and is still written as an empty element; only a null list disappears from the
    /// response.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "biztalkApplicationResource")]
    public class BizTalkApplicationResources : List<BizTalkApplicationResource>
    {
    }

    public partial class GetSendPortGroupsResponse { [DataMember(EmitDefaultValue = false)] public SendPortGroupCollection sendPortGroups { get; set; } }
    public partial class GetSchemasResponse { [DataMember(EmitDefaultValue = false)] public SchemaCollection schemas { get; set; } }
    public partial class GetSchemaXmlContentResponse { [DataMember(EmitDefaultValue = false)] public string schemaXmlContent { get; set; } }
    public partial class GetTransformsResponse { [DataMember(EmitDefaultValue = false)] public TransformsCollection transforms { get; set; } }
    public partial class GetPipelinesResponse { [DataMember(EmitDefaultValue = false)] public PipelineCollection pipelines { get; set; } }
    public partial class GetHostInstancesResponse { [DataMember(EmitDefaultValue = false)] public BizTalkHostInstances hostInstances { get; set; } }
    public partial class GetPipelineComponentStagesResponse { [DataMember(EmitDefaultValue = false)] public PipelineComponentStages pipelineComponentStages { get; set; } }
    public partial class GetSendAdapterPropertiesResponse { [DataMember(EmitDefaultValue = false)] public NameValueList adapterProperties { get; set; } }
    public partial class GetReceiveLocationAdapterPropertiesResponse { [DataMember(EmitDefaultValue = false)] public NameValueList adapterProperties { get; set; } }
    public partial class GetBizTalkApplicationResourcesResponse { [DataMember(EmitDefaultValue = false)] public BizTalkApplicationResources resources { get; set; } }
    public partial class GetRulePoliciesResponse { [DataMember(EmitDefaultValue = false)] public BREPolicyList rulePolicies { get; set; } }
    public partial class GetSendPortResponse { [DataMember(EmitDefaultValue = false)] public SendPort sendPort { get; set; } }
    public partial class GetSendPortGroupResponse { [DataMember(EmitDefaultValue = false)] public SendPortGroup sendPortGroup { get; set; } }
    public partial class GetReceivePortResponse { [DataMember(EmitDefaultValue = false)] public ReceivePort receivePort { get; set; } }
    public partial class GetReceiveLocationResponse { [DataMember(EmitDefaultValue = false)] public ReceiveLocation receiveLocation { get; set; } }
    public partial class GetSchemaResponse { [DataMember(EmitDefaultValue = false)] public Schema schema { get; set; } }
    public partial class GetTransformResponse { [DataMember(EmitDefaultValue = false)] public Transform transform { get; set; } }
    public partial class GetPipelineResponse { [DataMember(EmitDefaultValue = false)] public Pipeline pipeline { get; set; } }
    public partial class ChangeSendPortStatusResponse { [DataMember(EmitDefaultValue = false)] public SendPortCollection sendPorts { get; set; } }
    public partial class ChangeOrchestrationStatusResponse { [DataMember(EmitDefaultValue = false)] public OrchestrationCollection orchestrations { get; set; } }
    public partial class ChangeReceiveLocationStatusResponse { [DataMember(EmitDefaultValue = false)] public ReceiveLocationCollection receiveLocations { get; set; } }
    public partial class ChangeSendPortGroupStatusResponse { [DataMember(EmitDefaultValue = false)] public SendPortGroupCollection sendPortGroups { get; set; } }
    public partial class GetSendPortGroupsStatisticsResponse { [DataMember(EmitDefaultValue = false)] public SendPortGroupsStatistics sendPortGroupsStatistics { get; set; } }
    public partial class GetSearchArtifactQueryDefinitionListResponse { [DataMember(EmitDefaultValue = false)] public SearchArtifactQueryDefinitionList searchArtifactQueryDefinitionList { get; set; } }
    public partial class SearchOrchestrationsResponse { [DataMember(EmitDefaultValue = false)] public OrchestrationCollection orchestrations { get; set; } }
    public partial class SearchSendPortsResponse { [DataMember(EmitDefaultValue = false)] public SendPortCollection sendPorts { get; set; } }
    public partial class SearchSendPortGroupsResponse { [DataMember(EmitDefaultValue = false)] public SendPortGroupCollection sendPortGroups { get; set; } }
    public partial class SearchReceivePortsResponse { [DataMember(EmitDefaultValue = false)] public ReceivePortCollection receivePorts { get; set; } }
    public partial class SearchReceiveLocationsResponse { [DataMember(EmitDefaultValue = false)] public ReceiveLocationCollection receiveLocations { get; set; } }
    public partial class SearchPipelinesResponse { [DataMember(EmitDefaultValue = false)] public PipelineCollection pipelines { get; set; } }
    public partial class SearchSchemasResponse { [DataMember(EmitDefaultValue = false)] public SchemaCollection schemas { get; set; } }
    public partial class SearchTransformsResponse { [DataMember(EmitDefaultValue = false)] public TransformsCollection transforms { get; set; } }
    public partial class SearchBizTalkApplicationsResponse { [DataMember(EmitDefaultValue = false)] public BizTalkApplicationCollection applications { get; set; } }
}
