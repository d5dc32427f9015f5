using System.ServiceModel;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.ESB
{
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public class SubmitRequestRequest
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public object part;

        [MessageHeader(Name = "Itinerary", Namespace = "http://schemas.microsoft.biztalk.practices.esb.com/itinerary")]
        public Itinerary itinerary;

        public SubmitRequestRequest()
        {
        }

        public SubmitRequestRequest(object part, Itinerary itinerary)
        {
            this.part = part;
            this.itinerary = itinerary;
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public class SubmitRequestResponse
    {
        public SubmitRequestResponse()
        {
        }
    }
}
