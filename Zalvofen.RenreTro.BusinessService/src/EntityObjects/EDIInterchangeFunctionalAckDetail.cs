namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIInterchangeFunctionalAckDetail", Namespace="http://www.zalvofen.example/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIInterchangeFunctionalAckDetail : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string ReceiverPartyQualifierField;

        private string ReceiverPartyIDField;

        private string StatusField;

        private string StatusCodeField;

        private string MissingTableAgreementNameField;

        private string FunctionalIDCodeField;

        private string TSCountField;

        private string AckInterchangeControlIDField;

        private string AckInterchangeDateField;

        private string AckInterchangeTimeField;

        private string DeliveredTSCountField;

        private string AcceptedTSCountField;

        private string ErrorCode1Field;

        private string ErrorCode2Field;

        private string ErrorCode3Field;

        private string ErrorCode4Field;

        private string ErrorCode5Field;

        private long DirectionField;

        private string SenderPartyQualifierField;

        private string SenderPartyIDField;

        private string GroupControlNumberField;

        private string TimeReceivedField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ReceiverPartyQualifier {
            get {
                return this.ReceiverPartyQualifierField;
            }
            set {
                this.ReceiverPartyQualifierField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ReceiverPartyID {
            get {
                return this.ReceiverPartyIDField;
            }
            set {
                this.ReceiverPartyIDField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string StatusCode {
            get {
                return this.StatusCodeField;
            }
            set {
                this.StatusCodeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string MissingTableAgreementName {
            get {
                return this.MissingTableAgreementNameField;
            }
            set {
                this.MissingTableAgreementNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string FunctionalIDCode {
            get {
                return this.FunctionalIDCodeField;
            }
            set {
                this.FunctionalIDCodeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string TSCount {
            get {
                return this.TSCountField;
            }
            set {
                this.TSCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string AckInterchangeControlID {
            get {
                return this.AckInterchangeControlIDField;
            }
            set {
                this.AckInterchangeControlIDField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string AckInterchangeDate {
            get {
                return this.AckInterchangeDateField;
            }
            set {
                this.AckInterchangeDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string AckInterchangeTime {
            get {
                return this.AckInterchangeTimeField;
            }
            set {
                this.AckInterchangeTimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string DeliveredTSCount {
            get {
                return this.DeliveredTSCountField;
            }
            set {
                this.DeliveredTSCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string AcceptedTSCount {
            get {
                return this.AcceptedTSCountField;
            }
            set {
                this.AcceptedTSCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string ErrorCode1 {
            get {
                return this.ErrorCode1Field;
            }
            set {
                this.ErrorCode1Field = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string ErrorCode2 {
            get {
                return this.ErrorCode2Field;
            }
            set {
                this.ErrorCode2Field = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string ErrorCode3 {
            get {
                return this.ErrorCode3Field;
            }
            set {
                this.ErrorCode3Field = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string ErrorCode4 {
            get {
                return this.ErrorCode4Field;
            }
            set {
                this.ErrorCode4Field = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string ErrorCode5 {
            get {
                return this.ErrorCode5Field;
            }
            set {
                this.ErrorCode5Field = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public long Direction {
            get {
                return this.DirectionField;
            }
            set {
                this.DirectionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string SenderPartyQualifier {
            get {
                return this.SenderPartyQualifierField;
            }
            set {
                this.SenderPartyQualifierField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string SenderPartyID {
            get {
                return this.SenderPartyIDField;
            }
            set {
                this.SenderPartyIDField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string GroupControlNumber {
            get {
                return this.GroupControlNumberField;
            }
            set {
                this.GroupControlNumberField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string TimeReceived {
            get {
                return this.TimeReceivedField;
            }
            set {
                this.TimeReceivedField = value;
            }
        }
    }
}
