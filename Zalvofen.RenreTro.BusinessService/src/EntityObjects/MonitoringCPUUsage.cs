namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", Name="MonitoringCPUUsa" +
        "ge")]
    [DebuggerStepThroughAttribute()]
    public class MonitoringCPUUsage : CPUUsage {
        private int warningLevelField;
        
        private int errorLevelField;
        
        public MonitoringCPUUsage() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int warningLevel {
            get {
                return this.warningLevelField;
            }
            set {
                this.warningLevelField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int errorLevel {
            get {
                return this.errorLevelField;
            }
            set {
                this.errorLevelField = value;
            }
        }
    }
}
