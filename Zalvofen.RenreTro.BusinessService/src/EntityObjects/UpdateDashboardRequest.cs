using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DebuggerStepThrough()]
    [DataContractAttribute(Name = "UpdateDashboardRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/environmentMgmt/1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class UpdateDashboardRequest : BaseRequest
    {
        private string dashboardNameField;

        private Dashboard dashboardField;

        [DataMemberAttribute(EmitDefaultValue = false, IsRequired = true)]
        public string dashboardName
        {
            get
            {
                return this.dashboardNameField;
            }
            set
            {
                this.dashboardNameField = value;
            }
        }

        [DataMemberAttribute(EmitDefaultValue = false, IsRequired = true, Order = 1)]
        public Dashboard dashboard
        {
            get
            {
                return this.dashboardField;
            }
            set
            {
                this.dashboardField = value;
            }
        }
    }
}
