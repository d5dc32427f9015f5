namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetBizTalkServerListResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public class GetBizTalkServerListResponse : BaseResponse  {

        private BizTalkServers biztalkServersField;

        private SQLServerNodeNames sqlServersField;

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkServers biztalkServers {
            get {
                return this.biztalkServersField;
            }
            set {
                this.biztalkServersField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public SQLServerNodeNames sqlServers {
            get {
                return this.sqlServersField;
            }
            set {
                this.sqlServersField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExecuteBizTalkHostOperationResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public class ExecuteBizTalkHostOperationResponse : BaseResponse  {

        private StringList hostNamesField;

        private BizTalkHostOperation bizTalkHostOperationField;

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList hostNames {
            get {
                return this.hostNamesField;
            }
            set {
                this.hostNamesField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public BizTalkHostOperation bizTalkHostOperation {
            get {
                return this.bizTalkHostOperationField;
            }
            set {
                this.bizTalkHostOperationField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExecuteBizTalkHostInstanceOperationResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public class ExecuteBizTalkHostInstanceOperationResponse : BaseResponse  {

        private string hostNameField;

        private string serverNameField;

        private BizTalkHostInstanceOperation bizTalkHostInstanceOperationField;

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string hostName {
            get {
                return this.hostNameField;
            }
            set {
                this.hostNameField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string serverName {
            get {
                return this.serverNameField;
            }
            set {
                this.serverNameField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public BizTalkHostInstanceOperation bizTalkHostInstanceOperation {
            get {
                return this.bizTalkHostInstanceOperationField;
            }
            set {
                this.bizTalkHostInstanceOperationField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExecuteBizTalkHostInstanceOperationBulkResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public class ExecuteBizTalkHostInstanceOperationBulkResponse : BaseResponse  {

        private BizTalkHostInstances hostInstancesField;

        private BizTalkHostInstanceOperation bizTalkHostInstanceOperationField;

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BizTalkHostInstances hostInstances {
            get {
                return this.hostInstancesField;
            }
            set {
                this.hostInstancesField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public BizTalkHostInstanceOperation bizTalkHostInstanceOperation {
            get {
                return this.bizTalkHostInstanceOperationField;
            }
            set {
                this.bizTalkHostInstanceOperationField = value;
            }
        }
    }
}
