namespace Zalvofen.RenreTro.Gateway.Interfaces {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="B360OrderInfo", Namespace="http://www.vendor.example/renretro/license/schemas/entity/1.0")]
    public class B360OrderInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int OrderIdField;
        
        private string OrderNumberField;
        
        private string LicenseCodeField;
        
        private string CompanyNameField;
        
        private LicenseEdition LicenseEditionField;
        
        private LicenseType LicenseTypeField;

        private EnvironmentType EnvironmentTypeField;
        
        private string RenreTroVersionField;
        
        private int MaxBizTalkServersField;
        
        private int MaxBizTalkApplicationsField;
        
        private bool IsSupportActiveField;
        
        private System.Nullable<System.DateTime> NextSupportRenewalDateField;
        
        private bool IsSubscriptionActiveField;
        
        private System.Nullable<System.DateTime> NextSubscriptionRenewalDateField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public LicenseEdition LicenseEdition {
            get {
                return this.LicenseEditionField;
            }
            set {
                this.LicenseEditionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public LicenseType LicenseType {
            get {
                return this.LicenseTypeField;
            }
            set {
                this.LicenseTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public EnvironmentType EnvironmentType {
            get {
                return this.EnvironmentTypeField;
            }
            set {
                this.EnvironmentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=7)]
        public string RenreTroVersion {
            get {
                return this.RenreTroVersionField;
            }
            set {
                this.RenreTroVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public int MaxBizTalkServers {
            get {
                return this.MaxBizTalkServersField;
            }
            set {
                this.MaxBizTalkServersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public int MaxBizTalkApplications {
            get {
                return this.MaxBizTalkApplicationsField;
            }
            set {
                this.MaxBizTalkApplicationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public bool IsSupportActive {
            get {
                return this.IsSupportActiveField;
            }
            set {
                this.IsSupportActiveField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public System.Nullable<System.DateTime> NextSupportRenewalDate {
            get {
                return this.NextSupportRenewalDateField;
            }
            set {
                this.NextSupportRenewalDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public bool IsSubscriptionActive {
            get {
                return this.IsSubscriptionActiveField;
            }
            set {
                this.IsSubscriptionActiveField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public System.Nullable<System.DateTime> NextSubscriptionRenewalDate {
            get {
                return this.NextSubscriptionRenewalDateField;
            }
            set {
                this.NextSubscriptionRenewalDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=14)]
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
