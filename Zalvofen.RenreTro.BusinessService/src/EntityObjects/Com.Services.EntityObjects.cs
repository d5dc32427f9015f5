namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PropertyInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/query/1.0")]
    public class PropertyInfo : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private string aliasField;
        
        private PropertyDataType dataTypeField;
        
        private bool isListField;
        
        private bool isAutoCompleteField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string alias {
            get {
                return this.aliasField;
            }
            set {
                this.aliasField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public PropertyDataType dataType {
            get {
                return this.dataTypeField;
            }
            set {
                this.dataTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool isList {
            get {
                return this.isListField;
            }
            set {
                this.isListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool isAutoComplete {
            get {
                return this.isAutoCompleteField;
            }
            set {
                this.isAutoCompleteField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OperateOnInstancesRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/query/1.0")]
    public class OperateOnInstancesRequest : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private Operation operationField;
        
        private int fMultiMessageboxField;
        
        private string instanceIDField;
        
        private string applicationField;
        
        private ApplicationOperator applicationOperatorField;
        
        private string hostField;
        
        private HostOperator hostOperatorField;
        
        private int serviceClassField;
        
        private ServiceClassOperator serviceClassOperatorField;
        
        private string serviceTypeField;
        
        private ServiceTypeOperator serviceTypeOperatorField;
        
        private int statusField;
        
        private StatusOperator statusOperatorField;
        
        private int pendingOperationField;
        
        private PendingOperationOperator pendingOperationOperatorField;
        
        private string pendingOperationTimeFromField;
        
        private string pendingOperationTimeUntilField;
        
        private string startFromField;
        
        private string startUntilField;
        
        private string startSuspendField;
        
        private string endSuspendField;
        
        private string errorCodeField;
        
        private ErrorCodeOperator errorCodeOperatorField;
        
        private string errorDescriptionField;
        
        private ErrorDescriptionOperator errorDescriptionOperatorField;
        
        private string uRIField;
        
        private URIOperator uRIOperatorField;
        
        private string adapterField;
        
        private AdapterOperator adapterOperatorField;
        
        private int groupingCriteriaField;
        
        private int groupingMinCountField;
        
        private int maxMatchesField;
        
        private string accessorIDField;
        
        private bool isMasterMsgBoxField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Operation Operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int fMultiMessagebox {
            get {
                return this.fMultiMessageboxField;
            }
            set {
                this.fMultiMessageboxField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string InstanceID {
            get {
                return this.instanceIDField;
            }
            set {
                this.instanceIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string Application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public ApplicationOperator ApplicationOperator {
            get {
                return this.applicationOperatorField;
            }
            set {
                this.applicationOperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
        public string Host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public HostOperator HostOperator {
            get {
                return this.hostOperatorField;
            }
            set {
                this.hostOperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public int ServiceClass {
            get {
                return this.serviceClassField;
            }
            set {
                this.serviceClassField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public ServiceClassOperator ServiceClassOperator {
            get {
                return this.serviceClassOperatorField;
            }
            set {
                this.serviceClassOperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=9)]
        public string ServiceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public ServiceTypeOperator ServiceTypeOperator {
            get {
                return this.serviceTypeOperatorField;
            }
            set {
                this.serviceTypeOperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public int Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public StatusOperator StatusOperator {
            get {
                return this.statusOperatorField;
            }
            set {
                this.statusOperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public int PendingOperation {
            get {
                return this.pendingOperationField;
            }
            set {
                this.pendingOperationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public PendingOperationOperator PendingOperationOperator {
            get {
                return this.pendingOperationOperatorField;
            }
            set {
                this.pendingOperationOperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=15)]
        public string PendingOperationTimeFrom {
            get {
                return this.pendingOperationTimeFromField;
            }
            set {
                this.pendingOperationTimeFromField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=16)]
        public string PendingOperationTimeUntil {
            get {
                return this.pendingOperationTimeUntilField;
            }
            set {
                this.pendingOperationTimeUntilField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=17)]
        public string StartFrom {
            get {
                return this.startFromField;
            }
            set {
                this.startFromField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=18)]
        public string StartUntil {
            get {
                return this.startUntilField;
            }
            set {
                this.startUntilField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=19)]
        public string StartSuspend {
            get {
                return this.startSuspendField;
            }
            set {
                this.startSuspendField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=20)]
        public string EndSuspend {
            get {
                return this.endSuspendField;
            }
            set {
                this.endSuspendField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=21)]
        public string ErrorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=22)]
        public ErrorCodeOperator ErrorCodeOperator {
            get {
                return this.errorCodeOperatorField;
            }
            set {
                this.errorCodeOperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=23)]
        public string ErrorDescription {
            get {
                return this.errorDescriptionField;
            }
            set {
                this.errorDescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
        public ErrorDescriptionOperator ErrorDescriptionOperator {
            get {
                return this.errorDescriptionOperatorField;
            }
            set {
                this.errorDescriptionOperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=25)]
        public string URI {
            get {
                return this.uRIField;
            }
            set {
                this.uRIField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=26)]
        public URIOperator URIOperator {
            get {
                return this.uRIOperatorField;
            }
            set {
                this.uRIOperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=27)]
        public string Adapter {
            get {
                return this.adapterField;
            }
            set {
                this.adapterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=28)]
        public AdapterOperator AdapterOperator {
            get {
                return this.adapterOperatorField;
            }
            set {
                this.adapterOperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=29)]
        public int GroupingCriteria {
            get {
                return this.groupingCriteriaField;
            }
            set {
                this.groupingCriteriaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=30)]
        public int GroupingMinCount {
            get {
                return this.groupingMinCountField;
            }
            set {
                this.groupingMinCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=31)]
        public int MaxMatches {
            get {
                return this.maxMatchesField;
            }
            set {
                this.maxMatchesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=32)]
        public string AccessorID {
            get {
                return this.accessorIDField;
            }
            set {
                this.accessorIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=33)]
        public bool IsMasterMsgBox {
            get {
                return this.isMasterMsgBoxField;
            }
            set {
                this.isMasterMsgBoxField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TrackingServiceInstance", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/querybasetypes/1.0")]
    public class TrackingServiceInstance : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string articleIdField;
        
        private string serviceNameField;
        
        private string serviceIDField;
        
        private string serviceInstanceIDField;
        
        private string serviceVersionIDField;
        
        private string serviceClassField;
        
        private string serviceClassIDField;
        
        private string stateField;
        
        private string errorCodeField;
        
        private string errorDescriptionField;
        
        private string hostNameField;
        
        private string startTimeField;
        
        private string endTimeField;
        
        private string deploymentTimeField;
        
        private string durationField;
        
        private string assemblyNameField;
        
        private string assemblyVersionField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ArticleId {
            get {
                return this.articleIdField;
            }
            set {
                this.articleIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ServiceName {
            get {
                return this.serviceNameField;
            }
            set {
                this.serviceNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string ServiceID {
            get {
                return this.serviceIDField;
            }
            set {
                this.serviceIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string ServiceInstanceID {
            get {
                return this.serviceInstanceIDField;
            }
            set {
                this.serviceInstanceIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string ServiceVersionID {
            get {
                return this.serviceVersionIDField;
            }
            set {
                this.serviceVersionIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string ServiceClass {
            get {
                return this.serviceClassField;
            }
            set {
                this.serviceClassField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string ServiceClassID {
            get {
                return this.serviceClassIDField;
            }
            set {
                this.serviceClassIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string ErrorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string ErrorDescription {
            get {
                return this.errorDescriptionField;
            }
            set {
                this.errorDescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string HostName {
            get {
                return this.hostNameField;
            }
            set {
                this.hostNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string StartTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string EndTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string DeploymentTime {
            get {
                return this.deploymentTimeField;
            }
            set {
                this.deploymentTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string AssemblyName {
            get {
                return this.assemblyNameField;
            }
            set {
                this.assemblyNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string AssemblyVersion {
            get {
                return this.assemblyVersionField;
            }
            set {
                this.assemblyVersionField = value;
            }
        }
    }
}
