namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ManageSqlJobsRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkG" +
        "roup/1.0")]
    public class ManageSqlJobsRequest : BaseRequest
    {

        private SqlJobs sqlJobsField;

        private string sqlInstanceNameField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public SqlJobs sqlJobs
        {
            get
            {
                return this.sqlJobsField;
            }
            set
            {
                this.sqlJobsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public string sqlInstanceName
        {
            get
            {
                return this.sqlInstanceNameField;
            }
            set
            {
                this.sqlInstanceNameField = value;
            }
        }
    }
        
}
