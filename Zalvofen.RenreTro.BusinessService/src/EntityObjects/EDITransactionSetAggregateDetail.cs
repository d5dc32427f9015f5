namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDITransactionSetAggregateDetail", Namespace="http://www.zalvofen.example/renretro/schemas/entity/ediManagement/1.0")]
    public class EDITransactionSetAggregateDetail : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string TransactionSetIdField;

        private long TransactionSetCountField;

        private string ReceiverPartyAliasField;

        private string SenderPartyAliasField;

        private string AgreementNameField;

        private long DirectionField;

        private string MinInterchangeDateTimeField;

        private string MaxInterchangeDateTimeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TransactionSetId {
            get {
                return this.TransactionSetIdField;
            }
            set {
                this.TransactionSetIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public long TransactionSetCount {
            get {
                return this.TransactionSetCountField;
            }
            set {
                this.TransactionSetCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string ReceiverPartyAlias {
            get {
                return this.ReceiverPartyAliasField;
            }
            set {
                this.ReceiverPartyAliasField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string SenderPartyAlias {
            get {
                return this.SenderPartyAliasField;
            }
            set {
                this.SenderPartyAliasField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string AgreementName {
            get {
                return this.AgreementNameField;
            }
            set {
                this.AgreementNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public long Direction {
            get {
                return this.DirectionField;
            }
            set {
                this.DirectionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string MinInterchangeDateTime {
            get {
                return this.MinInterchangeDateTimeField;
            }
            set {
                this.MinInterchangeDateTimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string MaxInterchangeDateTime {
            get {
                return this.MaxInterchangeDateTimeField;
            }
            set {
                this.MaxInterchangeDateTimeField = value;
            }
        }
    }
}
