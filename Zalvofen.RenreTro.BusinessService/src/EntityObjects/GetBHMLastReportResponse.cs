namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetBHMLastReportResponse", Namespace="http://schemas.example/renretro/schemas/service/biztalkGroup/1.0")]
    public class GetBHMLastReportResponse : BaseResponse {
        
        private BHMReport bhmReportField;
        
        private string serverNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BHMReport bhmReport {
            get {
                return this.bhmReportField;
            }
            set {
                this.bhmReportField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string serverName {
            get {
                return this.serverNameField;
            }
            set {
                this.serverNameField = value;
            }
        }
    }
}
