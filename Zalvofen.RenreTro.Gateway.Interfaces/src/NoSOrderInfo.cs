namespace Zalvofen.RenreTro.Gateway.Interfaces {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="NoSOrderInfo", Namespace="http://www.vendor.example/renretro/license/schemas/entity/1.0")]
    public class NoSOrderInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int OrderIdField;
        
        private string OrderNumberField;
        
        private string LicenseCodeField;
        
        private string CompanyNameField;
        
        private string BizTalkVersionField;
        
        private string NoSVersionField;
        
        private bool IsOrderLockedField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int OrderId {
            get {
                return this.OrderIdField;
            }
            set {
                this.OrderIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string OrderNumber {
            get {
                return this.OrderNumberField;
            }
            set {
                this.OrderNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string LicenseCode {
            get {
                return this.LicenseCodeField;
            }
            set {
                this.LicenseCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string CompanyName {
            get {
                return this.CompanyNameField;
            }
            set {
                this.CompanyNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string BizTalkVersion {
            get {
                return this.BizTalkVersionField;
            }
            set {
                this.BizTalkVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
        public string NoSVersion {
            get {
                return this.NoSVersionField;
            }
            set {
                this.NoSVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public bool IsOrderLocked {
            get {
                return this.IsOrderLockedField;
            }
            set {
                this.IsOrderLockedField = value;
            }
        }
    }
}
