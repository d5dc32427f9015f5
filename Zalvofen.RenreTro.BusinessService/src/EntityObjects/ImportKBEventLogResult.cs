using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ImportKBEventLogResult", Namespace="http://www.zalvofen.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportKBEventLogResult : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private string articleTitleField;
        
        private string articleContentField;
        
        private KBEventLogTagType eventLogTagConfigurationField;
        
        private ImportStatus importStatusField;
        
        private OverwriteOption overwriteExistingKBArticleField;
        
        private string exceptionDetailField;
        
        private bool isAnyMappingExceptionField;
        
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public string articleTitle {
            get {
                return this.articleTitleField;
            }
            set {
                this.articleTitleField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string articleContent {
            get {
                return this.articleContentField;
            }
            set {
                this.articleContentField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public KBEventLogTagType eventLogTagConfiguration {
            get {
                return this.eventLogTagConfigurationField;
            }
            set {
                this.eventLogTagConfigurationField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=3)]
        public ImportStatus importStatus {
            get {
                return this.importStatusField;
            }
            set {
                this.importStatusField = value;
            }
        }
        
        [DataMemberAttribute(Order=4)]
        public OverwriteOption overwriteExistingKBArticle {
            get {
                return this.overwriteExistingKBArticleField;
            }
            set {
                this.overwriteExistingKBArticleField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string exceptionDetail {
            get {
                return this.exceptionDetailField;
            }
            set {
                this.exceptionDetailField = value;
            }
        }
        
        [DataMemberAttribute(Order=6)]
        public bool isAnyMappingException {
            get {
                return this.isAnyMappingExceptionField;
            }
            set {
                this.isAnyMappingExceptionField = value;
            }
        }
    }
}
