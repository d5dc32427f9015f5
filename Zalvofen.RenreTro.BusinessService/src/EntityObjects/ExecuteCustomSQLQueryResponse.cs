namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExecuteCustomSQLQueryResponse", Namespace="http://schemas.example/renretro/schemas/service/biztalkGroup/1.0")]
    public class ExecuteCustomSQLQueryResponse : BaseResponse {
        
        private string queryResultField;
        
        private string downloadLinkField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string queryResult {
            get {
                return this.queryResultField;
            }
            set {
                this.queryResultField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string downloadLink {
            get {
                return this.downloadLinkField;
            }
            set {
                this.downloadLinkField = value;
            }
        }
    }
}
