/*
 * Declares an internal enum with two values, User and Process, naming which identity to use.
 */
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Web;
using Zalvofen.RenreTro;
namespace Zalvofen.RenreTro.WCFService.Utility
{
    internal enum IdentityToUse
    {
        User,
        Process
    }      
}
