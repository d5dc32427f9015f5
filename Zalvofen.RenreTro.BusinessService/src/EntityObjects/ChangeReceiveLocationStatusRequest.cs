namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ChangeReceiveLocationStatusRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkA" +
        "pplication/1.0")]
    public class ChangeReceiveLocationStatusRequest : BaseRequest
    {

        private string applicationNameField;

        private ReceiveLocationCollection receiveLocationsField;

        private ReceiveLocationOperation operationField;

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
        public ReceiveLocationCollection receiveLocations
        {
            get
            {
                return this.receiveLocationsField;
            }
            set
            {
                this.receiveLocationsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 2)]
        public ReceiveLocationOperation operation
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
