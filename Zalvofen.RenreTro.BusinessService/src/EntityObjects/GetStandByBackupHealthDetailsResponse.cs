namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetStandByBackupHealthDetailsResponse", Namespace="http://schemas.example/renretro/schemas/service/biztalkGroup/1.0")]
    public class GetStandByBackupHealthDetailsResponse : BaseResponse {
        private ChoiceYesNoUnknown isStandbyEnvironmentConfiguredField;
        private BackupStandbyHealthDetail restoreHealthDetailsField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ChoiceYesNoUnknown isStandbyEnvironmentConfigured {
            get {
                return this.isStandbyEnvironmentConfiguredField;
            }
            set {
                this.isStandbyEnvironmentConfiguredField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BackupStandbyHealthDetail restoreHealthDetails {
            get {
                return this.restoreHealthDetailsField;
            }
            set {
                this.restoreHealthDetailsField = value;
            }
        }
    }
}
