using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ImportApplicationGroupResult", Namespace="http://www.zalvofen.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportApplicationGroupResult : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private uapApplicationList applicationListField;
        
        private string environmentIdField;
        
        private string environmentNameField;
        
        private string groupNameField;
        
        private string exceptionDetailField;
        
        private ImportStatus importStatusField;
        
        private OverwriteOption overwriteStatusField;
        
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
        public uapApplicationList applicationList {
            get {
                return this.applicationListField;
            }
            set {
                this.applicationListField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public string environmentId {
            get {
                return this.environmentIdField;
            }
            set {
                this.environmentIdField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public string environmentName {
            get {
                return this.environmentNameField;
            }
            set {
                this.environmentNameField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public string groupName {
            get {
                return this.groupNameField;
            }
            set {
                this.groupNameField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string exceptionDetail {
            get {
                return this.exceptionDetailField;
            }
            set {
                this.exceptionDetailField = value;
            }
        }
        
        [DataMemberAttribute(Order=5)]
        public ImportStatus importStatus {
            get {
                return this.importStatusField;
            }
            set {
                this.importStatusField = value;
            }
        }
        
        [DataMemberAttribute(Order=6)]
        public OverwriteOption overwriteStatus {
            get {
                return this.overwriteStatusField;
            }
            set {
                this.overwriteStatusField = value;
            }
        }
        
        [DataMemberAttribute(Order=7)]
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
