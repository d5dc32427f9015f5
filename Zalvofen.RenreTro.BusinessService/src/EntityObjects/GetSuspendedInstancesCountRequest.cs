namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetSuspendedInstancesCountRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkG" +
        "roup/1.0")]
    public class GetSuspendedInstancesCountRequest : BaseRequest
    {

        private string applicationNameField;

        private SuspendedInstancesLevel levelField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string applicationName
        {
            get
            {
                return this.applicationNameField;
            }
            set
            {
                this.applicationNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public SuspendedInstancesLevel level
        {
            get
            {
                return this.levelField;
            }
            set
            {
                this.levelField = value;
            }
        }
    }
}
