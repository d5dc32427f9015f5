using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ImportBizTalkReportingDashboard", Namespace="http://www.zalvofen.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportBizTalkReportingDashboard : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private ReportingDashboard reportingDashboardField;
        
        private ImportStatus importStatusField;
        
        private OverwriteOption overwriteExistingReportingDashboardField;
        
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
        public ReportingDashboard reportingDashboard {
            get {
                return this.reportingDashboardField;
            }
            set {
                this.reportingDashboardField = value;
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
        
        [DataMemberAttribute(Order=2)]
        public OverwriteOption overwriteExistingReportingDashboard {
            get {
                return this.overwriteExistingReportingDashboardField;
            }
            set {
                this.overwriteExistingReportingDashboardField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string exceptionDetail {
            get {
                return this.exceptionDetailField;
            }
            set {
                this.exceptionDetailField = value;
            }
        }
        
        [DataMemberAttribute(Order=4)]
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
