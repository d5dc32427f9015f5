/*
 * Declares a WCF service contract in the shared namespace with no operations, so hosting it
 * publishes a contract that offers nothing to call.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;

using Zalvofen.RenreTro.WCFService.Utility;

using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;

namespace Zalvofen.RenreTro.WCFService
{
    [ServiceContract(Namespace = "http://www.services-vendor.example/renretro/services/1.0")]
    [ServiceBehavior(Namespace = "http://www.services-vendor.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ESBManagementService
    {
    }
}
