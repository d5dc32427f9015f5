using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "GetReferenceDocumentsRequest", Namespace = "http://www.vendor.example/renretro/schemas/service/applicationMonitoring/1.0")]
    public class GetReferenceDocumentsRequest : BaseRequest
    {

        private string activityInstanceIDField;

        private string activityNameField;
        private string referenceTypeField;

        [DataMember(EmitDefaultValue = false)]
        public string activityInstanceID
        {
            get
            {
                return this.activityInstanceIDField;
            }
            set
            {
                this.activityInstanceIDField = value;
            }
        }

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

        [DataMember(EmitDefaultValue = false)]
        public string referenceType
        {
            get
            {
                return this.referenceTypeField;
            }
            set
            {
                this.referenceTypeField = value;
            }
        }
    }
}
