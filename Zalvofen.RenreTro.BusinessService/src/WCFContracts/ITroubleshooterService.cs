/*
 * Declares a JSON-over-HTTP WCF contract with two operations. A parameterless GET returns
 * configuration information, and a POST takes a configuration payload in its body and returns a
 * validation response.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    [ServiceContract(Namespace = "http://services.example/renretro/services/1.0")]
    public interface ITroubleshooterService
    {
        [OperationContract]
        [WebGet(UriTemplate = "/GetConfigurationInformation", ResponseFormat = WebMessageFormat.Json)]
        GetConfigurationInformationResponse GetConfigurationInformation();

        /// <summary>
        /// The route is /TroubleshootConfiguration, but the method is ValidateConfiguration, and
        /// clients must call the route.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/TroubleshootConfiguration", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ValidateConfigurationResponse ValidateConfiguration(ValidateConfigurationRequest data);
    }
}
