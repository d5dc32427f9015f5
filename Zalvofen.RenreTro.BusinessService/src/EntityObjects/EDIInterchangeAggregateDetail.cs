namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIInterchangeAggregateDetail", Namespace="http://www.zalvofen.example/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIInterchangeAggregateDetail : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private long InterchangeCountField;

        private string ReceiverPartyAliasField;

        private string SenderPartyAliasField;

        private string AgreementNameField;

        private long DirectionField;

        private string MinInterchangeDateTimeField;

        private string MaxInterchangeDateTimeField;

        private long EdiMessageTypeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long InterchangeCount {
            get {
                return this.InterchangeCountField;
            }
            set {
                this.InterchangeCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ReceiverPartyAlias {
            get {
                return this.ReceiverPartyAliasField;
            }
            set {
                this.ReceiverPartyAliasField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SenderPartyAlias {
            get {
                return this.SenderPartyAliasField;
            }
            set {
                this.SenderPartyAliasField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string AgreementName {
            get {
                return this.AgreementNameField;
            }
            set {
                this.AgreementNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public long Direction {
            get {
                return this.DirectionField;
            }
            set {
                this.DirectionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string MinInterchangeDateTime {
            get {
                return this.MinInterchangeDateTimeField;
            }
            set {
                this.MinInterchangeDateTimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string MaxInterchangeDateTime {
            get {
                return this.MaxInterchangeDateTimeField;
            }
            set {
                this.MaxInterchangeDateTimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public long EdiMessageType {
            get {
                return this.EdiMessageTypeField;
            }
            set {
                this.EdiMessageTypeField = value;
            }
        }
    }
}
