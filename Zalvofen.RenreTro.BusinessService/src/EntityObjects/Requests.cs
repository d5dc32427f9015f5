using System.ServiceModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;


namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
	#region application
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="ChangeSendPortGroupStatusRequest", Namespace="http://schemas.vendor.example/renretro/schemas/service/biztalkApplication/1.0")]
	public partial class ChangeSendPortGroupStatusRequest : BaseRequest {
		
		private string applicationNameField;
		
		private SendPortGroupCollection sendPortGroupsField;
		
		private SendPortGroupOperation operationField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public string applicationName {
			get {
				return this.applicationNameField;
			}
			set {
				this.applicationNameField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public SendPortGroupCollection sendPortGroups {
			get {
				return this.sendPortGroupsField;
			}
			set {
				this.sendPortGroupsField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(Order=2, IsRequired=true)]
		public SendPortGroupOperation operation {
			get {
				return this.operationField;
			}
			set {
				this.operationField = value;
			}
		}
	}


	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="SetSendPortTrackingForApplicationsRequest", Namespace="http://schemas.vendor.example/renretro/schemas/service/biztalkApplication/1.0")]
	public partial class SetSendPortTrackingForApplicationsRequest : BaseRequest {
		
		private ApplicationNameTrackingList applicationNameTrackingListField;
		
		private string trackingTypesField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public ApplicationNameTrackingList applicationNameTrackingList {
			get {
				return this.applicationNameTrackingListField;
			}
			set {
				this.applicationNameTrackingListField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public string trackingTypes {
			get {
				return this.trackingTypesField;
			}
			set {
				this.trackingTypesField = value;
			}
		}
	}


	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="SetPipelineTrackingForApplicationsRequest", Namespace="http://schemas.vendor.example/renretro/schemas/service/biztalkApplication/1.0")]
	public partial class SetPipelineTrackingForApplicationsRequest : BaseRequest {
		
		private ApplicationNameTrackingList applicationNameTrackingListField;
		
		private string trackingTypesField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public ApplicationNameTrackingList applicationNameTrackingList {
			get {
				return this.applicationNameTrackingListField;
			}
			set {
				this.applicationNameTrackingListField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public string trackingTypes {
			get {
				return this.trackingTypesField;
			}
			set {
				this.trackingTypesField = value;
			}
		}
	}


	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="SetSchemaTrackingForApplicationsRequest", Namespace="http://schemas.vendor.example/renretro/schemas/service/biztalkApplication/1.0")]
	public partial class SetSchemaTrackingForApplicationsRequest : BaseRequest {
		
		private ApplicationNameTrackingList applicationNameTrackingListField;
		
		private bool schemaEnableField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public ApplicationNameTrackingList applicationNameTrackingList {
			get {
				return this.applicationNameTrackingListField;
			}
			set {
				this.applicationNameTrackingListField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
		public bool schemaEnable {
			get {
				return this.schemaEnableField;
			}
			set {
				this.schemaEnableField = value;
			}
		}
	}


	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="SetOrchestrationTrackingForApplicationsRequest", Namespace="http://schemas.vendor.example/renretro/schemas/service/biztalkApplication/1.0")]
	public partial class SetOrchestrationTrackingForApplicationsRequest : BaseRequest {

		private string orchTrackingTypesField;

		private ApplicationNameTrackingList applicationNameTrackingListField;

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public string orchTrackingTypes {
			get {
				return this.orchTrackingTypesField;
			}
			set {
				this.orchTrackingTypesField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
		public ApplicationNameTrackingList applicationNameTrackingList {
			get {
				return this.applicationNameTrackingListField;
			}
			set {
				this.applicationNameTrackingListField = value;
			}
		}
	}
	#endregion

	#region query service operations
	#region non-tracking query service operations
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="ExecuteServiceInstanceQueryRequest", Namespace="http://schemas.vendor.example/renretro/schemas/service/biztalkQuery/1.0")]
	public partial class ExecuteServiceInstanceQueryRequest : BaseRequest {
		
		private QueryRequest queryField;
		
		private int maxMatchesField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public QueryRequest query {
			get {
				return this.queryField;
			}
			set {
				this.queryField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
		public int maxMatches {
			get {
				return this.maxMatchesField;
			}
			set {
				this.maxMatchesField = value;
			}
		}
	}


	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="ExecuteMessageInstanceQueryRequest", Namespace="http://schemas.vendor.example/renretro/schemas/service/biztalkQuery/1.0")]
	public partial class ExecuteMessageInstanceQueryRequest : BaseRequest {
		
		private QueryRequest queryField;
		
		private int maxMatchesField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public QueryRequest query {
			get {
				return this.queryField;
			}
			set {
				this.queryField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
		public int maxMatches {
			get {
				return this.maxMatchesField;
			}
			set {
				this.maxMatchesField = value;
			}
		}
	}


	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="GetSubscriptionsRequest", Namespace="http://schemas.vendor.example/renretro/schemas/service/biztalkQuery/1.0")]
	public partial class GetSubscriptionsRequest : BaseRequest {
		
		private QueryRequest queryField;
		
		private int maxMatchesField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public QueryRequest query {
			get {
				return this.queryField;
			}
			set {
				this.queryField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
		public int maxMatches {
			get {
				return this.maxMatchesField;
			}
			set {
				this.maxMatchesField = value;
			}
		}
	}
	#endregion


	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="GetSubscriptionFilterExpressionRequest", Namespace="http://schemas.vendor.example/renretro/schemas/service/biztalkQuery/1.0")]
	public partial class GetSubscriptionFilterExpressionRequest : BaseRequest {
		
		private string subscriptionIdField;
		
		private string msgBoxServerField;
		
		private string msgBoxDbField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public string subscriptionId {
			get {
				return this.subscriptionIdField;
			}
			set {
				this.subscriptionIdField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
		public string msgBoxServer {
			get {
				return this.msgBoxServerField;
			}
			set {
				this.msgBoxServerField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
		public string msgBoxDb {
			get {
				return this.msgBoxDbField;
			}
			set {
				this.msgBoxDbField = value;
			}
		}
	}


	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="ExecuteTrackingServiceInstanceQueryRequest", Namespace="http://schemas.vendor.example/renretro/schemas/service/biztalkQuery/1.0")]
	public partial class ExecuteTrackingServiceInstanceQueryRequest : BaseRequest {
		
		private TrackingQueryRequest queryField;
		
		private int maxMatchesField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public TrackingQueryRequest query {
			get {
				return this.queryField;
			}
			set {
				this.queryField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
		public int maxMatches {
			get {
				return this.maxMatchesField;
			}
			set {
				this.maxMatchesField = value;
			}
		}
	}


	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="ExecuteTrackingMessageEventQueryRequest", Namespace="http://schemas.vendor.example/renretro/schemas/service/biztalkQuery/1.0")]
	public partial class ExecuteTrackingMessageEventQueryRequest : BaseRequest {
		
		private TrackingQueryRequest queryField;
		
		private int maxMatchesField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public TrackingQueryRequest query {
			get {
				return this.queryField;
			}
			set {
				this.queryField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
		public int maxMatches {
			get {
				return this.maxMatchesField;
			}
			set {
				this.maxMatchesField = value;
			}
		}
	}
	#endregion

	#region query service operations for WCF made classes
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="GetServiceInstanceAuditDataRequest", Namespace="http://schemas.vendor.example/renretro/schemas/service/biztalkQuery/1.0")]
	public partial class GetServiceInstanceAuditDataRequest : BaseRequest {
		
		private CompositeFilter filterField;
		
		private int rowPerPageField;
		
		private int pageNumberField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public CompositeFilter filter {
			get {
				return this.filterField;
			}
			set {
				this.filterField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
		public int rowPerPage {
			get {
				return this.rowPerPageField;
			}
			set {
				this.rowPerPageField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(Order=2, IsRequired=true)]
		public int pageNumber {
			get {
				return this.pageNumberField;
			}
			set {
				this.pageNumberField = value;
			}
		}
	}


	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="GetMessagePartRequest", Namespace="http://schemas.vendor.example/renretro/schemas/service/biztalkQuery/1.0")]
	public partial class GetMessagePartRequest : BaseRequest {
		
		private MessageViewAuditData messageViewAuditDataField;
		
		private string messageIdField;
		
		private string partNameField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
		public MessageViewAuditData messageViewAuditData {
			get {
				return this.messageViewAuditDataField;
			}
			set {
				this.messageViewAuditDataField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
		public string messageId {
			get {
				return this.messageIdField;
			}
			set {
				this.messageIdField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
		public string partName {
			get {
				return this.partNameField;
			}
			set {
				this.partNameField = value;
			}
		}
	}
	#endregion
}
