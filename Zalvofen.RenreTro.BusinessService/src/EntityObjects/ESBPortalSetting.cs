namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ESBPortalSetting", Namespace="http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public class ESBPortalSetting : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string esbDBConnectionStringField;

        private string esbSoapUrlField;

        private string esbWcfUrlField;

        private string esbItinerarySoapUrlField;

        private string esbItineraryWcfUrlField;

        private string esbHTTPReceiveLocationUrlField;

        private string esbConfiguredHTTPReceiveLocationsField;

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
        public string esbDBConnectionString
        {
            get
            {
                return this.esbDBConnectionStringField;
            }
            set
            {
                this.esbDBConnectionStringField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string esbSoapUrl
        {
            get
            {
                return this.esbSoapUrlField;
            }
            set
            {
                this.esbSoapUrlField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string esbWcfUrl
        {
            get
            {
                return this.esbWcfUrlField;
            }
            set
            {
                this.esbWcfUrlField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string esbItinerarySoapUrl
        {
            get
            {
                return this.esbItinerarySoapUrlField;
            }
            set
            {
                this.esbItinerarySoapUrlField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string esbItineraryWcfUrl
        {
            get
            {
                return this.esbItineraryWcfUrlField;
            }
            set
            {
                this.esbItineraryWcfUrlField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string esbHTTPReceiveLocationUrl
        {
            get
            {
                return this.esbHTTPReceiveLocationUrlField;
            }
            set
            {
                this.esbHTTPReceiveLocationUrlField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string esbConfiguredHTTPReceiveLocations
        {
            get
            {
                return this.esbConfiguredHTTPReceiveLocationsField;
            }
            set
            {
                this.esbConfiguredHTTPReceiveLocationsField = value;
            }
        }
    }
}
