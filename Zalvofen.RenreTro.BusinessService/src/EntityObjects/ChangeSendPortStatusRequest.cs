namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ChangeSendPortStatusRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkA" +
        "pplication/1.0")]
    public class ChangeSendPortStatusRequest : BaseRequest
    {

        private string applicationNameField;

        private SendPortCollection sendPortsField;

        private SendPortOperation operationField;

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
        public SendPortCollection sendPorts
        {
            get
            {
                return this.sendPortsField;
            }
            set
            {
                this.sendPortsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 2)]
        public SendPortOperation operation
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
