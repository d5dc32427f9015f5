namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAllScheduledBHMProfilesReponse", Namespace="http://schemas.example/renretro/schemas/service/biztalkGroup/1.0")]
    public class GetAllScheduledBHMProfilesReponse : BaseResponse {
        
        private string bhmToolDirectoryField;
        
        private ScheduledBHMProfileList scheduledBHMProfileListField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ScheduledBHMProfileList scheduledBHMProfileList {
            get {
                return this.scheduledBHMProfileListField;
            }
            set {
                this.scheduledBHMProfileListField = value;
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
