namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
 
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetBHMQueryReportResponse", Namespace="http://schemas.example/renretro/schemas/service/biztalkGroup/1.0")]
    public class GetBHMQueryReportResponse : BaseResponse {
        
        private string queryReportField;
        
        private string serverNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string queryReport {
            get {
                return this.queryReportField;
            }
            set {
                this.queryReportField = value;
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
