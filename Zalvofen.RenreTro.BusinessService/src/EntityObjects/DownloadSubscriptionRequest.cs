namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="DownloadSubscriptionRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public class DownloadSubscriptionRequest : BaseRequest {
        
        private DownloadSubscriptions downloadSubscriptionsField;
        
        private DownloadType downLoadTypeField;
        
        private string emailAddressesField;
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public DownloadSubscriptions downloadSubscriptions {
            get {
                return this.downloadSubscriptionsField;
            }
            set {
                this.downloadSubscriptionsField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=1)]
        public DownloadType downLoadType {
            get {
                return this.downLoadTypeField;
            }
            set {
                this.downLoadTypeField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string emailAddresses {
            get {
                return this.emailAddressesField;
            }
            set {
                this.emailAddressesField = value;
            }
        }
    }
}
