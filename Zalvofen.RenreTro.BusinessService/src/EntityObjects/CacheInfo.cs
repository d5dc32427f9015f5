namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CacheInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public class CacheInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string environmentIdField;
        
        private string cacheKeyField;
        
        private string cacheValueField;
        
        private string cacheSectionField;

        private string cacheExpirationField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string environmentId {
            get {
                return this.environmentIdField;
            }
            set {
                this.environmentIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string cacheKey {
            get {
                return this.cacheKeyField;
            }
            set {
                this.cacheKeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string cacheValue {
            get {
                return this.cacheValueField;
            }
            set {
                this.cacheValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string cacheSection {
            get {
                return this.cacheSectionField;
            }
            set {
                this.cacheSectionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string cacheExpiration {
            get {
                return this.cacheExpirationField;
            }
            set {
                this.cacheExpirationField = value;
            }
        }
    }
}
