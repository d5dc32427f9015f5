namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="IsManagedServicesConnectedResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class IsManagedServicesConnectedResponse : BaseResponse {
        
        private string renretroVersionField;
        
        private string deployedAppServerField;
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public string renretroVersion {
            get {
                return this.renretroVersionField;
            }
            set {
                this.renretroVersionField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public string deployedAppServer {
            get {
                return this.deployedAppServerField;
            }
            set {
                this.deployedAppServerField = value;
            }
        }
    }
}
