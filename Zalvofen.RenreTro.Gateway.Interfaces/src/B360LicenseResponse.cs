namespace Zalvofen.RenreTro.Gateway.Interfaces {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="B360LicenseResponse", Namespace="http://www.vendor.example/renretro/license/schemas/entity/1.0")]
    public class B360LicenseResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private EnvironmentType EnvironmentTypeField;
        
        private LicenseEdition LicenseEditionField;
        
        private LicenseType LicenseTypeField;

        private EnterpriseEdition LicenseEnterpriseEditionField;
        
        private int MaxBizTalkServersField;
        
        private int MaxBizTalkApplicationsField;
        
        private System.Nullable<System.DateTime> NextRenewalDateField;
        
        private string RequesterNameField;
        
        private string LicenseKeyField;
        
        private System.DateTime IssuedTimeField;
        
        private CommercialLicenseType CommercialLicenseTypeField;
        
        private ProductLicenseType ProductLicenseTypeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public EnvironmentType EnvironmentType {
            get {
                return this.EnvironmentTypeField;
            }
            set {
                this.EnvironmentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public LicenseEdition LicenseEdition {
            get {
                return this.LicenseEditionField;
            }
            set {
                this.LicenseEditionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public LicenseType LicenseType {
            get {
                return this.LicenseTypeField;
            }
            set {
                this.LicenseTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public EnterpriseEdition LicenseEnterpriseEdition {
            get {
                return this.LicenseEnterpriseEditionField;
            }
            set {
                this.LicenseEnterpriseEditionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public int MaxBizTalkServers {
            get {
                return this.MaxBizTalkServersField;
            }
            set {
                this.MaxBizTalkServersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public int MaxBizTalkApplications {
            get {
                return this.MaxBizTalkApplicationsField;
            }
            set {
                this.MaxBizTalkApplicationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public System.Nullable<System.DateTime> NextRenewalDate {
            get {
                return this.NextRenewalDateField;
            }
            set {
                this.NextRenewalDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=7)]
        public string RequesterName {
            get {
                return this.RequesterNameField;
            }
            set {
                this.RequesterNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=8)]
        public string LicenseKey {
            get {
                return this.LicenseKeyField;
            }
            set {
                this.LicenseKeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.DateTime IssuedTime {
            get {
                return this.IssuedTimeField;
            }
            set {
                this.IssuedTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public CommercialLicenseType CommercialLicenseType {
            get {
                return this.CommercialLicenseTypeField;
            }
            set {
                this.CommercialLicenseTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public ProductLicenseType ProductLicenseType {
            get {
                return this.ProductLicenseTypeField;
            }
            set {
                this.ProductLicenseTypeField = value;
            }
        }
    }
}
