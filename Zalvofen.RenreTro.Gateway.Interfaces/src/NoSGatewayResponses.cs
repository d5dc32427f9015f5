// Gateway request and reply types of the NoS add-in's licence calls (the add-in's GatewayApiHelper).
// The add-in reads the gateway's XML replies into these by hand.

namespace Zalvofen.RenreTro.Gateway.Interfaces
{
    public class ActivateNoSLicenseResponse : BaseResponse
    {
        public NoSLicenseResponse licenseResponse { get; set; }
    }

    public class DeactivateNoSLicenseResponse : BaseResponse
    {
        public string message { get; set; }
    }

    public class GetTrialKeyResponse : BaseResponse
    {
        public TrialLicenseResponse licenseResponse { get; set; }
    }

    public class TrialLicenseRequest
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Telephone { get; set; }
        public string Company { get; set; }
        public string Country { get; set; }
        public string ProductName { get; set; }
    }

    public class TrialLicenseResponse
    {
        public string OrderNumber { get; set; }
        public string LicenseCode { get; set; }
        public string Message { get; set; }
    }
}
