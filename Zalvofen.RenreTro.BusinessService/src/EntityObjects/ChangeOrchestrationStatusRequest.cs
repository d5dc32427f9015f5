namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ChangeOrchestrationStatusRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkA" +
        "pplication/1.0")]
    public class ChangeOrchestrationStatusRequest : BaseRequest
    {

        private string applicationNameField;

        private OrchestrationCollection orchestrationsField;

        private OrchestrationOperation operationField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public OrchestrationCollection orchestrations
        {
            get
            {
                return this.orchestrationsField;
            }
            set
            {
                this.orchestrationsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 2)]
        public OrchestrationOperation operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                this.operationField = value;
            }
        }
    }
}
