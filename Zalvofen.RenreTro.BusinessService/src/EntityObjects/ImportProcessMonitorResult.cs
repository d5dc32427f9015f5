using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ImportProcessMonitorResult", Namespace="http://www.zalvofen.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportProcessMonitorResult : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private string processMonitorNameField;
        
        private ImportStatus importStatusField;
        
        private string exceptionDetailField;
        
        private bool isAnyExceptionField;
        
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string processMonitorName {
            get {
                return this.processMonitorNameField;
            }
            set {
                this.processMonitorNameField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=1)]
        public ImportStatus importStatus {
            get {
                return this.importStatusField;
            }
            set {
                this.importStatusField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string exceptionDetail {
            get {
                return this.exceptionDetailField;
            }
            set {
                this.exceptionDetailField = value;
            }
        }
        
        [DataMemberAttribute(Order=3)]
        public bool isAnyException {
            get {
                return this.isAnyExceptionField;
            }
            set {
                this.isAnyExceptionField = value;
            }
        }
    }
}
