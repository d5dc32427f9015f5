namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRulesAuditDataRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/rulesE" +
        "ngineService/1.0")]
    public class GetRulesAuditDataRequest : BaseRequest
    {

        private CompositeFilter filterField;

        private int pageNumberField;

        private int rowPerPageField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public CompositeFilter filter
        {
            get
            {
                return this.filterField;
            }
            set
            {
                this.filterField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int pageNumber
        {
            get
            {
                return this.pageNumberField;
            }
            set
            {
                this.pageNumberField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int rowPerPage
        {
            get
            {
                return this.rowPerPageField;
            }
            set
            {
                this.rowPerPageField = value;
            }
        }
    }
}
