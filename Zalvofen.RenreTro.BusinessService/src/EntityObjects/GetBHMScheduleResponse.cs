namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="GetBHMScheduleResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class GetBHMScheduleResponse : BaseResponse {
        
        private BHMProfileList bhmProfileListField;
        
        private string bhmToolDirecoryField;
        
        private BHMSchedule scheduleField;
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public BHMProfileList bhmProfileList {
            get {
                return this.bhmProfileListField;
            }
            set {
                this.bhmProfileListField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public string bhmToolDirecory {
            get {
                return this.bhmToolDirecoryField;
            }
            set {
                this.bhmToolDirecoryField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public BHMSchedule schedule {
            get {
                return this.scheduleField;
            }
            set {
                this.scheduleField = value;
            }
        }
    }
}
