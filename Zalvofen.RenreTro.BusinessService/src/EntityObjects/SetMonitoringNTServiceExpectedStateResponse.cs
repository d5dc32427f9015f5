namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using ExpectedMonitoringState = SELVETRO.Plugin.NTServices.Common.EntityObjects.ExpectedMonitoringState;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0", Name="SetMonitoringNTSer" +
        "viceExpectedStateResponse")]
    [DebuggerStepThroughAttribute()]
    public class SetMonitoringNTServiceExpectedStateResponse : BaseResponse {
        private ExpectedMonitoringState expectedStateField;
        
        private MonitoringNTServices monitoringNTServicesField;
        
        public SetMonitoringNTServiceExpectedStateResponse() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ExpectedMonitoringState expectedState {
            get {
                return this.expectedStateField;
            }
            set {
                this.expectedStateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public MonitoringNTServices monitoringNTServices {
            get {
                return this.monitoringNTServicesField;
            }
            set {
                this.monitoringNTServicesField = value;
            }
        }
    }
}
