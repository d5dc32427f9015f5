using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "CreateQuickAlarmConfigurationRequest", Namespace = "http://www.vendor.example/renretro/schemas/service/alert/1.0")]
    public class CreateQuickAlarmConfigurationRequest : BaseRequest
    {

        private string emailIdField;

        private string alarmNameField;

        private ApplicationArtifactList applicationArtifactListField;

        private bool selectAllArtifactsField;

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string emailId
        {
            get
            {
                return this.emailIdField;
            }
            set
            {
                this.emailIdField = value;
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public string alarmName
        {
            get
            {
                return this.alarmNameField;
            }
            set
            {
                this.alarmNameField = value;
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public ApplicationArtifactList applicationArtifactList
        {
            get
            {
                return this.applicationArtifactListField;
            }
            set
            {
                this.applicationArtifactListField = value;
            }
        }

        [DataMember(IsRequired = true, Order = 3)]
        public bool selectAllArtifacts
        {
            get
            {
                return this.selectAllArtifactsField;
            }
            set
            {
                this.selectAllArtifactsField = value;
            }
        }
    }
}
