namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
   
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetBHMReportListResponse", Namespace="http://schemas.example/renretro/schemas/service/biztalkGroup/1.0")]
    public class GetBHMReportListResponse : BaseResponse {
        
        private string bhmToolDirectoryField;
        
        private BHMProfilesAndReportLists bhmProfilesAndReportListField;
        
        private bool isBHMScheduleExistField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string bhmToolDirectory {
            get {
                return this.bhmToolDirectoryField;
            }
            set {
                this.bhmToolDirectoryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public BHMProfilesAndReportLists bhmProfilesAndReportList {
            get {
                return this.bhmProfilesAndReportListField;
            }
            set {
                this.bhmProfilesAndReportListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool isBHMScheduleExist {
            get {
                return this.isBHMScheduleExistField;
            }
            set {
                this.isBHMScheduleExistField = value;
            }
        }
    }
}
