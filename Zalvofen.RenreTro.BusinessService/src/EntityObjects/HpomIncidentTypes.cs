// Data types of the HPOM incident web service that the HPOM client code uses.

namespace Zalvofen.RenreTro.BusinessService.Utility.HPOM
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident")]
    public partial class Annotation {
        
        private string iDField;
        
        private string textField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident")]
    public partial class UpdateAnnotation {
        
        private string annotationIdField;
        
        private string annotationTextField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string AnnotationId {
            get {
                return this.annotationIdField;
            }
            set {
                this.annotationIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string AnnotationText {
            get {
                return this.annotationTextField;
            }
            set {
                this.annotationTextField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/Common/1/WorkItem")]
    public partial class AssignedOperator {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/Common/1/WorkItem")]
    public partial class RequesterReference {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceTransition/ConfigurationManagement/1/ConfigurationItem")]
    public partial class ConfigurationItemReferenceType {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceTransition/ConfigurationManagement/1/Node")]
    public partial class NodeReferenceType {
        
        private NodePropertiesType nodePropertiesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public NodePropertiesType NodeProperties {
            get {
                return this.nodePropertiesField;
            }
            set {
                this.nodePropertiesField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/Common/1/Common")]
    public partial class Extensions {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/09/transfer")]
    public partial class CreateResponseType {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing")]
    public partial class Unsubscribe {
    }
}
