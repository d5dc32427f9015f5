using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetTimeZonesAndDateTimeFormatsResponse", Namespace = "http://schemas.example/renretro/schemas/service/admin/1.0")]
    public class GetTimeZonesAndDateTimeFormatsResponse : Zalvofen.RenreTro.BusinessService.EntityObjects.BaseResponse
    {

        private TimezoneInfoList timezonesField;

        private DateTimeFormatList dateTimeFormatsField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public TimezoneInfoList timezones
        {
            get
            {
                return this.timezonesField;
            }
            set
            {
                this.timezonesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public DateTimeFormatList dateTimeFormats
        {
            get
            {
                return this.dateTimeFormatsField;
            }
            set
            {
                this.dateTimeFormatsField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetLicenseActivationsResponse", Namespace = "http://schemas.example/renretro/schemas/service/admin/1.0")]
    public class GetLicenseActivationsResponse : Zalvofen.RenreTro.BusinessService.EntityObjects.BaseResponse
    {

        private bool isInternetAvailableField;

        private LicenseActivationList licenseActivationsField;


        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isInternetAvailable
        {
            get
            {
                return this.isInternetAvailableField;
            }
            set
            {
                this.isInternetAvailableField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public LicenseActivationList licenseActivations
        {
            get
            {
                return this.licenseActivationsField;
            }
            set
            {
                this.licenseActivationsField = value;
            }
        }
    }

}
