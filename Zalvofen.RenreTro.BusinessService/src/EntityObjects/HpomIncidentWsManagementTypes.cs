// HPOM incident web-service proxy types (WS-Management, WS-Enumeration, WS-Eventing, WS-Addressing) that
// IncidentAccess/IncidentAccessClient and OMIncidentWsClient use.
#pragma warning disable 1591

namespace Zalvofen.RenreTro.BusinessService.Utility.HPOM {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
    public partial class attributableURI {
        
        private string valueField;
        
        [System.Xml.Serialization.XmlTextAttribute(DataType="anyURI")]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
    public partial class attributableDuration {
        
        private string valueField;
        
        [System.Xml.Serialization.XmlTextAttribute(DataType="duration")]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
    public partial class attributableEmpty {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
    public partial class attributableAny {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
    public partial class anyListType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
    public partial class SelectorType {
        
        private string nameField;
        
        private string textField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="NCName")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
    public partial class SelectorSetType {
        
        private SelectorType[] selectorField;
        
        [System.Xml.Serialization.XmlElementAttribute("Selector", Order=0)]
        public SelectorType[] Selector {
            get {
                return this.selectorField;
            }
            set {
                this.selectorField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/addressing")]
    public partial class ReferenceParametersType {
        
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/addressing")]
    public partial class EndpointReferenceType {
        
        private ReferenceParametersType referenceParametersField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ReferenceParametersType ReferenceParameters {
            get {
                return this.referenceParametersField;
            }
            set {
                this.referenceParametersField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
    public partial class FilterType {
        
        private System.Xml.XmlNode[] anyField;
        
        private string dialectField;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlNode[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string Dialect {
            get {
                return this.dialectField;
            }
            set {
                this.dialectField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
    public partial class EnumerationContextType {
        
        private string[] textField;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
    public partial class ItemListType {
        
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration", IsNullable=false)]
    public partial class Enumerate {
        
        private FilterType filterField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FilterType Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration", IsNullable=false)]
    public partial class EnumerateResponse {
        
        private EnumerationContextType enumerationContextField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EnumerationContextType EnumerationContext {
            get {
                return this.enumerationContextField;
            }
            set {
                this.enumerationContextField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration", IsNullable=false)]
    public partial class Pull {
        
        private EnumerationContextType enumerationContextField;
        
        private string maxTimeField;
        
        private string maxElementsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EnumerationContextType EnumerationContext {
            get {
                return this.enumerationContextField;
            }
            set {
                this.enumerationContextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", Order=1)]
        public string MaxTime {
            get {
                return this.maxTimeField;
            }
            set {
                this.maxTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger", Order=2)]
        public string MaxElements {
            get {
                return this.maxElementsField;
            }
            set {
                this.maxElementsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration", IsNullable=false)]
    public partial class PullResponse {
        
        private ItemListType itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ItemListType Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration", IsNullable=false)]
    public partial class Release {
        
        private EnumerationContextType enumerationContextField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EnumerationContextType EnumerationContext {
            get {
                return this.enumerationContextField;
            }
            set {
                this.enumerationContextField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing")]
    public partial class DeliveryType {
        
        private string modeField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FilterType", Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing")]
    public partial class FilterType1 {
        
        private System.Xml.XmlNode[] anyField;
        
        private string dialectField;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlNode[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string Dialect {
            get {
                return this.dialectField;
            }
            set {
                this.dialectField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", IsNullable=false)]
    public partial class Subscribe {
        
        private DeliveryType deliveryField;
        
        private string expiresField;
        
        private FilterType1 filterField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DeliveryType Delivery {
            get {
                return this.deliveryField;
            }
            set {
                this.deliveryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Expires {
            get {
                return this.expiresField;
            }
            set {
                this.expiresField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FilterType1 Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", IsNullable=false)]
    public partial class SubscribeResponse {
        
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", IsNullable=false)]
    public partial class Renew {
        
        private string expiresField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Expires {
            get {
                return this.expiresField;
            }
            set {
                this.expiresField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", IsNullable=false)]
    public partial class RenewResponse {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/IncidentFilter")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/IncidentFilter", IsNullable=false)]
    public partial class IncidentEnumerationFilter {
        
        private string[] severityField;
        
        [System.Xml.Serialization.XmlElementAttribute("Severity", Order=0)]
        public string[] Severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/IncidentFilter")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/IncidentFilter", IsNullable=false)]
    public partial class IncidentEventingFilter {
        
        private string[] severityField;
        
        private string applicationField;
        
        [System.Xml.Serialization.XmlElementAttribute("Severity", Order=0)]
        public string[] Severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EnumerateOpRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=false)]
    public partial class EnumerateOpRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public SelectorSetType SelectorSet;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration", Order=0)]
        public Enumerate Enumerate;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EnumerateOpResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=false)]
    public partial class EnumerateOpResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration", Order=0)]
        public EnumerateResponse EnumerateResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PullOpRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=false)]
    public partial class PullOpRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration", Order=0)]
        public Pull Pull;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PullOpResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=false)]
    public partial class PullOpResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration", Order=0)]
        public PullResponse PullResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReleaseOpRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=false)]
    public partial class ReleaseOpRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/enumeration", Order=0)]
        public Release Release;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReleaseOpResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=false)]
    public partial class ReleaseOpResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SubscribeOpRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=false)]
    public partial class SubscribeOpRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", Order=0)]
        public Subscribe Subscribe;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SubscribeOpResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=false)]
    public partial class SubscribeOpResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", Order=0)]
        public SubscribeResponse SubscribeResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RenewOpRequest", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=false)]
    public partial class RenewOpRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing")]
        public string Identifier;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableURI ResourceURI;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
        public attributableDuration OperationTimeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", Order=0)]
        public Renew Renew;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RenewOpResponse", WrapperNamespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", IsWrapped=false)]
    public partial class RenewOpResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", Order=0)]
        public RenewResponse RenewResponse;
    }
}

#pragma warning restore 1591
