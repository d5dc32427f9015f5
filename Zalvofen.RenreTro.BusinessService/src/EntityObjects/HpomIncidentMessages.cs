// Message contracts of the HPOM incident web service that IncidentAccess/IncidentAccessClient use.
namespace Zalvofen.RenreTro.BusinessService.Utility.HPOM {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CloseRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class CloseRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CloseResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class CloseResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReopenRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class ReopenRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReopenResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class ReopenResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class GetRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class GetResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public Incident Incident;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PutRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class PutRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public Incident Incident;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PutResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class PutResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public Incident Incident;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class CreateRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public Incident Incident;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class CreateResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/transfer", Order=0)]
        public EndpointReferenceType ResourceCreated;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class DeleteRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class DeleteResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UnsubscribeOpRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class UnsubscribeOpRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing")]
        public string Identifier;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public Unsubscribe Unsubscribe;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UnsubscribeOpResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class UnsubscribeOpResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="OwnManyRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class OwnManyRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public string[] IncidentIDs;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="OwnManyResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class OwnManyResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DisownManyRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class DisownManyRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public string[] IncidentIDs;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DisownManyResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class DisownManyResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAnnotationsRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class GetAnnotationsRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAnnotationsResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class GetAnnotationsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public Annotation[] Annotations;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddAnnotationRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class AddAnnotationRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public string AnnotationText;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddAnnotationResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class AddAnnotationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public string AnnotationId;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateAnnotationRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class UpdateAnnotationRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public UpdateAnnotation UpdateAnnotation;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateAnnotationResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class UpdateAnnotationResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteAnnotationRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class DeleteAnnotationRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public string AnnotationId;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteAnnotationResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class DeleteAnnotationResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CloseManyRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class CloseManyRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public string[] IncidentIDs;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CloseManyResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class CloseManyResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReopenManyRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class ReopenManyRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public string[] IncidentIDs;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReopenManyResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class ReopenManyResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="StartActionRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class StartActionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public ActionType ActionType;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="StartActionResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class StartActionResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="StopActionRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class StopActionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public ActionType ActionType;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="StopActionResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class StopActionResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInstructionTextRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class GetInstructionTextRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInstructionTextResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class GetInstructionTextResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public string InstructionText;
    }
}
