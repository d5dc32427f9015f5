namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIInterchangeStatusType", Namespace="http://www.zalvofen.example/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIInterchangeStatusType : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string ControlIDField;

        private string ReceiverPartyNameField;

        private string SenderPartyNameField;

        private EDIInterchangeStatusDirection DirectionField;

        private string InterchangeDateTimeField;

        private long EdiEncodingTypeField;

        private long InterchangeStatusCodeField;

        private long GroupCountField;

        private string PortIDField;

        private string AgreementNameField;

        private string TransactionSetCorrelationIdField;

        private string ReceiverPartyAliasField;

        private string SenderPartyAliasField;

        private string ActivityIDField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ControlID {
            get {
                return this.ControlIDField;
            }
            set {
                this.ControlIDField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ReceiverPartyName {
            get {
                return this.ReceiverPartyNameField;
            }
            set {
                this.ReceiverPartyNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SenderPartyName {
            get {
                return this.SenderPartyNameField;
            }
            set {
                this.SenderPartyNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public EDIInterchangeStatusDirection Direction {
            get {
                return this.DirectionField;
            }
            set {
                this.DirectionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string InterchangeDateTime {
            get {
                return this.InterchangeDateTimeField;
            }
            set {
                this.InterchangeDateTimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public long EdiEncodingType {
            get {
                return this.EdiEncodingTypeField;
            }
            set {
                this.EdiEncodingTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public long InterchangeStatusCode {
            get {
                return this.InterchangeStatusCodeField;
            }
            set {
                this.InterchangeStatusCodeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public long GroupCount {
            get {
                return this.GroupCountField;
            }
            set {
                this.GroupCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string PortID {
            get {
                return this.PortIDField;
            }
            set {
                this.PortIDField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string AgreementName {
            get {
                return this.AgreementNameField;
            }
            set {
                this.AgreementNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string TransactionSetCorrelationId {
            get {
                return this.TransactionSetCorrelationIdField;
            }
            set {
                this.TransactionSetCorrelationIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string ReceiverPartyAlias {
            get {
                return this.ReceiverPartyAliasField;
            }
            set {
                this.ReceiverPartyAliasField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string SenderPartyAlias {
            get {
                return this.SenderPartyAliasField;
            }
            set {
                this.SenderPartyAliasField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string ActivityID {
            get {
                return this.ActivityIDField;
            }
            set {
                this.ActivityIDField = value;
            }
        }
    }
}
