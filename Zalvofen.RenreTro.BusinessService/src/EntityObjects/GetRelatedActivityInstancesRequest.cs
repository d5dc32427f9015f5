using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "GetRelatedActivityInstancesRequest", Namespace = "http://www.vendor.example/renretro/schemas/service/applicationMonitoring/1.0")]
    public class GetRelatedActivityInstancesRequest : BaseRequest
    {
        private string activityNameField;

        private string activityIdField;

        private string viewNameField;

        [DataMember(EmitDefaultValue = false)]
        public string activityName
        {
            get
            {
                return this.activityNameField;
            }
            set
            {
                this.activityNameField = value;
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string activityId
        {
            get
            {
                return this.activityIdField;
            }
            set
            {
                this.activityIdField = value;
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string viewName
        {
            get
            {
                return this.viewNameField;
            }
            set
            {
                this.viewNameField = value;
            }
        }
    }
}
