using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CheckActivityInstanceResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/applicationMonitoring/1.0")]
    public class CheckActivityInstanceResponse : BaseResponse
    {

        private int relatedDocumentsCountField;
        private int relatedActivitiesCountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int relatedDocumentsCount
        {
            get
            {
                return this.relatedDocumentsCountField;
            }
            set
            {
                this.relatedDocumentsCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public int relatedActivitiesCount
        {
            get
            {
                return this.relatedActivitiesCountField;
            }
            set
            {
                this.relatedActivitiesCountField = value;
            }
        }
    }
}
