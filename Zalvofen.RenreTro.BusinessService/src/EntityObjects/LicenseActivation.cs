namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseActivation", Namespace="http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public class LicenseActivation : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string EnvironmentNameField;

        private string EnvironmentIdField;

        private LicenseEnvironmentType LicenseEnvironmentTypeField;

        private LicenseEdition LicenseEditionField;

        private CommercialLicenseType CommercialLicenseTypeField;

        private LicenseEnterpriseEdition LicenseEnterpriseEditionField;

        private string OrderNumberField;

        private string LicenseCodeField;

        private int MaxBizTalkServersField;

        private int MaxBizTalkApplicationsField;

        private string ExpiryDateField;

        private string ActivatedDeactivatedDateField;

        private bool IsAutoActivateField;

        private string LastRequestedByField;

        private string LicenseKeyField;

        private LicenseAction LicenseActionField;

        private string RenewedUserEmailField;

        private LicenseExpirtyStatus LicenseExpirtyStatusField;

        private ProductLicenseType ProductLicenseTypeField;

        private bool IsManualActivationField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string EnvironmentName
        {
            get
            {
                return this.EnvironmentNameField;
            }
            set
            {
                this.EnvironmentNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string EnvironmentId
        {
            get
            {
                return this.EnvironmentIdField;
            }
            set
            {
                this.EnvironmentIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public LicenseEnvironmentType LicenseEnvironmentType
        {
            get
            {
                return this.LicenseEnvironmentTypeField;
            }
            set
            {
                this.LicenseEnvironmentTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public LicenseEdition LicenseEdition
        {
            get
            {
                return this.LicenseEditionField;
            }
            set
            {
                this.LicenseEditionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public CommercialLicenseType CommercialLicenseType
        {
            get
            {
                return this.CommercialLicenseTypeField;
            }
            set
            {
                this.CommercialLicenseTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public LicenseEnterpriseEdition LicenseEnterpriseEdition
        {
            get
            {
                return this.LicenseEnterpriseEditionField;
            }
            set
            {
                this.LicenseEnterpriseEditionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string OrderNumber
        {
            get
            {
                return this.OrderNumberField;
            }
            set
            {
                this.OrderNumberField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string LicenseCode
        {
            get
            {
                return this.LicenseCodeField;
            }
            set
            {
                this.LicenseCodeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public int MaxBizTalkServers
        {
            get
            {
                return this.MaxBizTalkServersField;
            }
            set
            {
                this.MaxBizTalkServersField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public int MaxBizTalkApplications
        {
            get
            {
                return this.MaxBizTalkApplicationsField;
            }
            set
            {
                this.MaxBizTalkApplicationsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public string ExpiryDate
        {
            get
            {
                return this.ExpiryDateField;
            }
            set
            {
                this.ExpiryDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string ActivatedDeactivatedDate
        {
            get
            {
                return this.ActivatedDeactivatedDateField;
            }
            set
            {
                this.ActivatedDeactivatedDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public bool IsAutoActivate
        {
            get
            {
                return this.IsAutoActivateField;
            }
            set
            {
                this.IsAutoActivateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string LastRequestedBy
        {
            get
            {
                return this.LastRequestedByField;
            }
            set
            {
                this.LastRequestedByField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string LicenseKey
        {
            get
            {
                return this.LicenseKeyField;
            }
            set
            {
                this.LicenseKeyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public LicenseAction LicenseAction
        {
            get
            {
                return this.LicenseActionField;
            }
            set
            {
                this.LicenseActionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string RenewedUserEmail
        {
            get
            {
                return this.RenewedUserEmailField;
            }
            set
            {
                this.RenewedUserEmailField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public LicenseExpirtyStatus LicenseExpirtyStatus
        {
            get
            {
                return this.LicenseExpirtyStatusField;
            }
            set
            {
                this.LicenseExpirtyStatusField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public ProductLicenseType ProductLicenseType
        {
            get
            {
                return this.ProductLicenseTypeField;
            }
            set
            {
                this.ProductLicenseTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=19)]
        public bool IsManualActivation
        {
            get
            {
                return this.IsManualActivationField;
            }
            set
            {
                this.IsManualActivationField = value;
            }
        }
    }
}
