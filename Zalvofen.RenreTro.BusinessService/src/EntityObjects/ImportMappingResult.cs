using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ImportMappingResult", Namespace="http://www.zalvofen.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportMappingResult : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private SupportedMonitorGroup groupTypeField;
        
        private string groupNameField;
        
        private string pluginNameField;
        
        private ImportStatus importStatusField;
        
        private ChoiceYesUnknownNotApplicable isGroupNameMappedField;
        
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
        
        [DataMemberAttribute(IsRequired=true)]
        public SupportedMonitorGroup groupType {
            get {
                return this.groupTypeField;
            }
            set {
                this.groupTypeField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string groupName {
            get {
                return this.groupNameField;
            }
            set {
                this.groupNameField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string pluginName {
            get {
                return this.pluginNameField;
            }
            set {
                this.pluginNameField = value;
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
        
        [DataMemberAttribute(IsRequired=true, Order=4)]
        public ChoiceYesUnknownNotApplicable isGroupNameMapped {
            get {
                return this.isGroupNameMappedField;
            }
            set {
                this.isGroupNameMappedField = value;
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
