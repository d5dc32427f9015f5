namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetPolicyRuleRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesE" +
        "ngineService/1.0")]
    public class GetPolicyRuleRequest : BaseRequest
    {

        private string policyNameField;

        private string policyMajorVersionField;

        private string policyMinorVersionField;

        private string ruleNameField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string policyName
        {
            get
            {
                return this.policyNameField;
            }
            set
            {
                this.policyNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public string policyMajorVersion
        {
            get
            {
                return this.policyMajorVersionField;
            }
            set
            {
                this.policyMajorVersionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string policyMinorVersion
        {
            get
            {
                return this.policyMinorVersionField;
            }
            set
            {
                this.policyMinorVersionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public string ruleName
        {
            get
            {
                return this.ruleNameField;
            }
            set
            {
                this.ruleNameField = value;
            }
        }
    }
}
