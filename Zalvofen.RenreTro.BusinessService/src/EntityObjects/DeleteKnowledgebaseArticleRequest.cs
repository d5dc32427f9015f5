using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DeleteKnowledgebaseArticleRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/environmentMgmt/1.0")]
    public class DeleteKnowledgebaseArticleRequest : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private KnowledgebaseSourceType sourceTypeField;
        
        private string sourceIdField;
        
        private string articleIdField;
        
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public KnowledgebaseSourceType sourceType {
            get {
                return this.sourceTypeField;
            }
            set {
                this.sourceTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string sourceId {
            get {
                return this.sourceIdField;
            }
            set {
                this.sourceIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string articleId {
            get {
                return this.articleIdField;
            }
            set {
                this.articleIdField = value;
            }
        }
    }
}
