using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ImportDataMonitorResult", Namespace="http://www.zalvofen.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportDataMonitorResult : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private string dataMonitorNameField;
        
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
        public string dataMonitorName {
            get {
                return this.dataMonitorNameField;
            }
            set {
                this.dataMonitorNameField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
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
