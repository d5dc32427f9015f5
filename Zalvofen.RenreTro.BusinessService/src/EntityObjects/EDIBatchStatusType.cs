namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIBatchStatusType", Namespace="http://www.zalvofen.example/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIBatchStatusType : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private long BatchStatusField;

        private string BatchNameField;

        private string DestinationPartyNameField;

        private long BatchOccurrenceCountField;

        private long EdiEncodingTypeField;

        private long BatchTypeField;

        private string BatchTargetField;

        private long BatchElementCountField;

        private long RejectedBatchElementCountField;

        private long LastBatchActionField;

        private string InterchangeControlNoField;

        private string ActivationTimeField;

        private string InterchangeDateTimeField;

        private long BatchSizeField;

        private string AgreementNameField;

        private string SenderPartyNameField;

        private string ReceiverPartyNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long BatchStatus {
            get {
                return this.BatchStatusField;
            }
            set {
                this.BatchStatusField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string BatchName {
            get {
                return this.BatchNameField;
            }
            set {
                this.BatchNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string DestinationPartyName {
            get {
                return this.DestinationPartyNameField;
            }
            set {
                this.DestinationPartyNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public long BatchOccurrenceCount {
            get {
                return this.BatchOccurrenceCountField;
            }
            set {
                this.BatchOccurrenceCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public long EdiEncodingType {
            get {
                return this.EdiEncodingTypeField;
            }
            set {
                this.EdiEncodingTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public long BatchType {
            get {
                return this.BatchTypeField;
            }
            set {
                this.BatchTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string BatchTarget {
            get {
                return this.BatchTargetField;
            }
            set {
                this.BatchTargetField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public long BatchElementCount {
            get {
                return this.BatchElementCountField;
            }
            set {
                this.BatchElementCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public long RejectedBatchElementCount {
            get {
                return this.RejectedBatchElementCountField;
            }
            set {
                this.RejectedBatchElementCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public long LastBatchAction {
            get {
                return this.LastBatchActionField;
            }
            set {
                this.LastBatchActionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string InterchangeControlNo {
            get {
                return this.InterchangeControlNoField;
            }
            set {
                this.InterchangeControlNoField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string ActivationTime {
            get {
                return this.ActivationTimeField;
            }
            set {
                this.ActivationTimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string InterchangeDateTime {
            get {
                return this.InterchangeDateTimeField;
            }
            set {
                this.InterchangeDateTimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public long BatchSize {
            get {
                return this.BatchSizeField;
            }
            set {
                this.BatchSizeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string AgreementName {
            get {
                return this.AgreementNameField;
            }
            set {
                this.AgreementNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string SenderPartyName {
            get {
                return this.SenderPartyNameField;
            }
            set {
                this.SenderPartyNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string ReceiverPartyName {
            get {
                return this.ReceiverPartyNameField;
            }
            set {
                this.ReceiverPartyNameField = value;
            }
        }
    }
}
