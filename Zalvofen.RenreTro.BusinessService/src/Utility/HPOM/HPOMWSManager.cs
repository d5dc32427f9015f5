namespace Zalvofen.RenreTro.BusinessService.Utility.HPOM
{
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(NodePropertiesType))]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceTransition/ConfigurationManagement/1/ConfigurationIte" +
        "m")]
    public partial class ConfigurationItemPropertiesType {
        
        private string nameField;
        
        private string idField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

	[System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceTransition/ConfigurationManagement/1/Node")]
    public partial class NodePropertiesType : ConfigurationItemPropertiesType {
        
        private string shortHostnameField;
        
        private string primaryDnsDomainNameField;
        
        private string networkAddressField;
        
        private string dnsNameField;
        
        private string coreIdField;
        
        private object extensionsSeparatorField;
        
        private System.Xml.XmlElement anyField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ShortHostname {
            get {
                return this.shortHostnameField;
            }
            set {
                this.shortHostnameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string PrimaryDnsDomainName {
            get {
                return this.primaryDnsDomainNameField;
            }
            set {
                this.primaryDnsDomainNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string NetworkAddress {
            get {
                return this.networkAddressField;
            }
            set {
                this.networkAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string DnsName {
            get {
                return this.dnsNameField;
            }
            set {
                this.dnsNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string CoreId {
            get {
                return this.coreIdField;
            }
            set {
                this.coreIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public object ExtensionsSeparator {
            get {
                return this.extensionsSeparatorField;
            }
            set {
                this.extensionsSeparatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=6)]
        public System.Xml.XmlElement Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
}

namespace Zalvofen.RenreTro.BusinessService.Utility.HPOM {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
    public partial class EventType : attributableAny {
        
        private string actionField;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string Action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
    public partial class EventsType {
        
        private EventType[] eventField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute("Event", Order=0)]
        public EventType[] Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd")]
    public partial class RequestedEPRType {
        
        private object itemField;
        
        private ItemChoiceType itemElementNameField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute("EPRInvalid", typeof(attributableEmpty), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EPRUnknown", typeof(attributableEmpty), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EndpointReference", typeof(EndpointReferenceType), Namespace="http://schemas.xmlsoap.org/ws/2004/08/addressing", Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
}
