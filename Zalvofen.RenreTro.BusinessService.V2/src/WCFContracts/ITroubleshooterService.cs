using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.WCFContracts
{
    /// <summary>
    /// APIs that allows you to fetch Troubleshoot relevant reports and results
    /// </summary>

    [ServiceContract(Namespace = "http://contracts.example/services/1.0")]
    public interface ITroubleshooterService
    {
        /// <summary>
        /// Gets the configuration information before initiation of a configuration check.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetConfigurationInformation", ResponseFormat = WebMessageFormat.Json)]
        GetConfigurationInformationResponse GetConfigurationInformation();

        /// <summary>
        /// Validates the configuration check with the server information and provides the complete report
        /// </summary>
        /// <param name="data">The data.</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "/TroubleshootConfiguration", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ValidateConfigurationResponse ValidateConfiguration(ValidateConfigurationRequest data);
    }
}
