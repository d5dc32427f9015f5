// Message contracts and types of the HPOM incident web service that IncidentAccess/IncidentAccessClient use.
namespace Zalvofen.RenreTro.BusinessService.Utility.HPOM {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetCustomAttributeRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class SetCustomAttributeRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public CustomAttribute CustomAttribute;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetCustomAttributeResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class SetCustomAttributeResponse {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteCustomAttributeRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class DeleteCustomAttributeRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public string CustomAttributeKey;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteCustomAttributeResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=true)]
    public partial class DeleteCustomAttributeResponse {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SubscriptionEndOp", WrapperNamespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", IsWrapped=true)]
    public partial class SubscriptionEndOp {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident")]
    public partial class CustomAttribute {

        public string Key;

        public string Text;
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/Common/1/WorkItem")]
    public partial class PrimaryAssignmentGroup {
    }
}
