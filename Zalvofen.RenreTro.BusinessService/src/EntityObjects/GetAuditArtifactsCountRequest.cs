namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAuditArtifactsCountRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkG" +
        "roup/1.0")]
    public class GetAuditArtifactsCountRequest : BaseRequest
    {

        private CompositeFilter filterField;

        private GovernanceAuditType auditTypeField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 1)]
        public GovernanceAuditType auditType
        {
            get
            {
                return this.auditTypeField;
            }
            set
            {
                this.auditTypeField = value;
            }
        }
    }
        
}
