using System.Xml;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using XmlSerializerHelper = SELVETRO.Notifier.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    internal static class UserAccessPolicyExtensions
    {
        /// <summary>
        /// The policy as the XML document stored in the user access policy table.
        /// </summary>
        internal static XmlDocument Serialize(this UserAccessPolicy policy)
        {
            return XmlSerializerHelper.Serialize(policy);
        }
    }
}
