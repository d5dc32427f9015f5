namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    #pragma warning disable 1591
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateBHMScheduleRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class UpdateBHMScheduleRequest : BaseRequest {
        
        private string bhmToolDirecoryField;
        
        private BHMSchedule scheduleField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string bhmToolDirecory {
            get {
                return this.bhmToolDirecoryField;
            }
            set {
                this.bhmToolDirecoryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public BHMSchedule schedule {
            get {
                return this.scheduleField;
            }
            set {
                this.scheduleField = value;
            }
        }
    }

    #pragma warning restore 1591
}
