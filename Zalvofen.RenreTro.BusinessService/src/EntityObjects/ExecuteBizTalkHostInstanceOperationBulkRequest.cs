namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ExecuteBizTalkHostInstanceOperationBulkRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkG" +
        "roup/1.0")]
    public class ExecuteBizTalkHostInstanceOperationBulkRequest : BaseRequest
    {
        private BizTalkHostInstances hostInstancesField;

        private BizTalkHostInstanceOperation operationField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public BizTalkHostInstances hostInstances
        {
            get
            {
                return this.hostInstancesField;
            }
            set
            {
                this.hostInstancesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public BizTalkHostInstanceOperation operation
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
