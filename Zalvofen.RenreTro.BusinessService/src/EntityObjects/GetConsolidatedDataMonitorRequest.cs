using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DebuggerStepThrough()]
    [DataContractAttribute(Name = "GetConsolidatedDataMonitorRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/schedulerService/1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class GetConsolidatedDataMonitorRequest : BaseRequest
    {
        private DataMonitoringDashboardFilter dataMonitoringFiltersField;

        private string fromDateTimeField;

        private string toDateTimeField;

        [DataMemberAttribute(EmitDefaultValue = false, IsRequired = true)]
        public DataMonitoringDashboardFilter dataMonitoringFilters
        {
            get
            {
                return this.dataMonitoringFiltersField;
            }
            set
            {
                this.dataMonitoringFiltersField = value;
            }
        }

        [DataMemberAttribute(EmitDefaultValue = false, IsRequired = true)]
        public string fromDateTime
        {
            get
            {
                return this.fromDateTimeField;
            }
            set
            {
                this.fromDateTimeField = value;
            }
        }

        [DataMemberAttribute(EmitDefaultValue = false, IsRequired = true)]
        public string toDateTime
        {
            get
            {
                return this.toDateTimeField;
            }
            set
            {
                this.toDateTimeField = value;
            }
        }
    }
}
