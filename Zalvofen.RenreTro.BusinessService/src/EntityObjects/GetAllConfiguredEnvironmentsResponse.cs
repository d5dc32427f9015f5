namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="GetAllConfiguredEnvironmentsResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class GetAllConfiguredEnvironmentsResponse : BaseResponse {
        
        private BizTalkEnvironmentSettings biztalkEnvironmentsField;
        
        private string renretroVersionField;
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public BizTalkEnvironmentSettings biztalkEnvironments {
            get {
                return this.biztalkEnvironmentsField;
            }
            set {
                this.biztalkEnvironmentsField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string renretroVersion {
            get {
                return this.renretroVersionField;
            }
            set {
                this.renretroVersionField = value;
            }
        }
    }
}
