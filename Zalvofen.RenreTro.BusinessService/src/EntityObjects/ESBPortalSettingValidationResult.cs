namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ESBPortalSettingValidationResult", Namespace="http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public class ESBPortalSettingValidationResult : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private bool isEsbDbConnectionGoodField;

        private bool isEsbWcfOnRampUrlGoodField;

        private bool isEsbItinerarySoapOnRampUrlGoodField;

        private bool isEsbItineraryWcfOnRampUrlGoodField;

        private bool isEsbSoapOnRampUrlGoodField;

        private bool isEsbHTTPReceiveLocationUrlGoodField;

        private string exceptionDetailField;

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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isEsbDbConnectionGood
        {
            get
            {
                return this.isEsbDbConnectionGoodField;
            }
            set
            {
                this.isEsbDbConnectionGoodField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isEsbWcfOnRampUrlGood
        {
            get
            {
                return this.isEsbWcfOnRampUrlGoodField;
            }
            set
            {
                this.isEsbWcfOnRampUrlGoodField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool isEsbItinerarySoapOnRampUrlGood
        {
            get
            {
                return this.isEsbItinerarySoapOnRampUrlGoodField;
            }
            set
            {
                this.isEsbItinerarySoapOnRampUrlGoodField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool isEsbItineraryWcfOnRampUrlGood
        {
            get
            {
                return this.isEsbItineraryWcfOnRampUrlGoodField;
            }
            set
            {
                this.isEsbItineraryWcfOnRampUrlGoodField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool isEsbSoapOnRampUrlGood
        {
            get
            {
                return this.isEsbSoapOnRampUrlGoodField;
            }
            set
            {
                this.isEsbSoapOnRampUrlGoodField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool isEsbHTTPReceiveLocationUrlGood
        {
            get
            {
                return this.isEsbHTTPReceiveLocationUrlGoodField;
            }
            set
            {
                this.isEsbHTTPReceiveLocationUrlGoodField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string exceptionDetail
        {
            get
            {
                return this.exceptionDetailField;
            }
            set
            {
                this.exceptionDetailField = value;
            }
        }
    }
}
