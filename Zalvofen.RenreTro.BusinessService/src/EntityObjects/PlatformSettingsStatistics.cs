namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PlatformSettingsStatistics", Namespace="http://schemas.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class PlatformSettingsStatistics : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int numberOfMsgBoxesField;
        
        private int numberOfHostsField;

        private int numberOfHostInstancesField;

        private bool overallHostInstancesStatusField;
        
        private int numberOfBizTalkServersField;
        
        private int numberOfSqlServersField;
        
        private int numberOfAdaptersField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int numberOfMsgBoxes {
            get {
                return this.numberOfMsgBoxesField;
            }
            set {
                this.numberOfMsgBoxesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int numberOfHosts {
            get {
                return this.numberOfHostsField;
            }
            set {
                this.numberOfHostsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int numberOfHostInstances {
            get {
                return this.numberOfHostInstancesField;
            }
            set {
                this.numberOfHostInstancesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool overallHostInstancesStatus {
            get {
                return this.overallHostInstancesStatusField;
            }
            set {
                this.overallHostInstancesStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int numberOfBizTalkServers {
            get {
                return this.numberOfBizTalkServersField;
            }
            set {
                this.numberOfBizTalkServersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public int numberOfSqlServers {
            get {
                return this.numberOfSqlServersField;
            }
            set {
                this.numberOfSqlServersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public int numberOfAdapters {
            get {
                return this.numberOfAdaptersField;
            }
            set {
                this.numberOfAdaptersField = value;
            }
        }
    }
}
